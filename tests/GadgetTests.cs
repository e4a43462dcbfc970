/*
 * Runs the GADget ad client in the gadget scene and checks the ad it puts on the two quads and the
 * requests the ad server gets, including the repeat request after ten seconds and after a pause
 * and resume.
 */
using GADgetClientDLL;
using UnityEngine;
using Xunit;

public class GadgetTests : World
{
	static Texture Shown(string quad) { return Get<MeshRenderer>(quad).material.mainTexture; }

	[Fact]
	public void TheClientShowsTheServersAdReportsItAndAsksAgain()
	{
		Do("load gadget");
		Texture first = Shown("quad1");
		Assert.Equal(Scenes.adServer.address + "ad.png", first.name);
		Assert.Same(first, Shown("quad2"));
		Assert.Equal(1, Saw("[ad server] /adreq/?inv="));
		Assert.Equal(1, Saw("[ad server] /imp/?inv="));
		Assert.Equal(1, Saw("[ad server] /imp_gadget/?inv="));
		Assert.Equal(2, Saw("ReportRenderComplete=1"));
		Do("wait 10");
		Assert.Equal(2, Saw("[ad server] /adreq/?inv="));
		// The first ad's texture is expected to be destroyed once the next ad arrives, and a
		// destroyed Object compares equal to null.
		Assert.True(first == null);
		Do("pause", "resume");
		Assert.Equal(3, Saw("[ad server] /adreq/?inv="));
	}

	[Fact]
	public void AnEmptyKeyGetsNoAd()
	{
		Host.Load("gadget");
		// The key is blanked before any frame runs. A request is still made, but no texture and no
		// impression are expected.
		Get<GADgetClient>("GADgetClient").m_devKey = "";
		Host.Run(0.5f);
		Assert.Equal(1, Saw("[ad server] /adreq/?inv="));
		Assert.Null(Shown("quad1"));
		Assert.Equal(0, Saw("[ad server] /imp"));
	}
}
