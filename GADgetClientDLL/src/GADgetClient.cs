/*
 * Shows a remotely served ad image on a set of scene objects and keeps it refreshed. Start calls
 * CreateAD, which builds a request URL with a per-instance inventory id and starts a loop
 * coroutine. Each pass of the loop fetches a JSON reply, pulls string fields out of it into the
 * shared Onnuri object, and downloads the image at its ad_url. Once a texture arrives, it is
 * applied to every target and the two impression URLs are requested. The loop then waits for the
 * server's refresh interval, or m_refresh_delay when none was given.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Text.RegularExpressions;


namespace GADgetClientDLL
{
    public class GADgetClient : MonoBehaviour
    {
        private static string TAG = "GADgetClient: ";

        /// <summary>
        /// Shared by all instances and incremented once per InitUrl call, so the first client
        /// initialised gets inv=0, the next inv=1, and so on.
        /// </summary>
        private static int m_inv_id_order = 0;

        private int m_invId;

        public static string m_base_address = "http://203.0.113.10/";
        public string m_devKey = "";
        public string m_app = "";

        public AD_TYPE m_adType;
        public float m_refresh_delay = 5.0F;
        /// <summary>
        /// Every non-null entry must have a MeshRenderer, because
        /// GetComponent&lt;MeshRenderer&gt;() is dereferenced without a check.
        /// </summary>
        public GameObject[] m_TargetMaterial;


        private string m_requestUrl = "";
        private string m_responseUrl = "";

        private IEnumerator refreshLoop_coroutine = null;
        private Texture2D m_texture = null;


        public enum AD_TYPE
        {
            ALL,
            RECT,
            HORI,
            VERT
        }

  

        /// <summary>
        /// Holds the fields of the latest parsed reply; RefreshLoop writes it and
        /// SendRenderComplete reads the impression URLs from it.
        /// </summary>
        public class Onnuri
        {
            public string imp_url;
            public string ad_url;
            public string refresh;
            public string imp_url_gadget;
        }

        private Onnuri onnuri = new Onnuri();




        void Start()
        {
            CreateAD();
        }


        /* Get AD from the url */
        IEnumerator WaitForRequest(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (m_TargetMaterial != null)
            {
                // Other targets keep their old texture when the download yields no texture, and no
                // impression is reported.
                Texture2D texture = www.texture;
                if (texture != null)
                {
                    foreach (GameObject item in m_TargetMaterial)
                    {
                        if (item == null) continue;
                        if (item.GetComponent<MeshRenderer>().material.mainTexture != texture)
                            item.GetComponent<MeshRenderer>().material.mainTexture = texture;
                    }
                    // The previous texture is destroyed only after every renderer has been pointed
                    // at the new one.
                    if (m_texture != null) Destroy(m_texture);
                    m_texture = texture;
                    SendRenderComplete();
                }
            }
        }

        void GetAD(string url)
        {
            try
            {
                // StartCoroutine runs the coroutine up to its first yield right away, so this
                // catch sees only errors raised before the download is awaited.
                StartCoroutine(WaitForRequest(url));
            }
            catch (Exception ex)
            {
                Debug.Log(TAG + "GetAD=" + ex.ToString());
            }
        }

        /* Refreshing */
        /// <summary>
        /// This method starts to refresh the ad according to the refresh time given by the server.
        /// </summary>
        public void CreateAD()
        {
            InitUrl();
            StartCoroutine(refreshLoop_coroutine);
        }

        
        IEnumerator RefreshLoop()
        {
            while (true)
            {
                Debug.Log(TAG + "RefreshLoop");
                WWW www = new WWW(m_requestUrl);
                yield return www;
                // On an empty reply the previous Onnuri values stay, so the last refresh interval
                // is reused for the wait.
                if (www.text != "")
                {
                    try
                    {
                        GetFromJson(www.text);
                        GetAD(onnuri.ad_url);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(TAG + "RefreshLoop error=" + ex);
                    }
                }
                // The refresh value is a string from the JSON and is read as seconds; for example,
                // "10" gives a 10-second wait before the next request.
                yield return new WaitForSeconds(string.IsNullOrEmpty(onnuri.refresh) ? m_refresh_delay : Convert.ToSingle(onnuri.refresh));
            }
        }


        /* Parse JSON value */
        private string KeyFromValue(string input, string key) { 
            // Spaces are stripped from the whole input, so keys match even with spacing around the
            // colon, but values lose their spaces too. Only quoted values match; for {"refresh":
            // "10"} the match is "refresh":"10", and removing the key and quotes leaves 10. An
            // unquoted number matches nothing and gives "".
            input = input.Replace(" ", "");
            var k = "\"" + key + "\":";
            var v = "\"[^\"]{0,}\"";

            Regex myRegex = new Regex(k + v, RegexOptions.Compiled | RegexOptions.IgnoreCase );
            Match myMatch = myRegex.Match(input);
            string result = "";
            while (myMatch.Success)
            {
                string value = myMatch.Value;
                value = value.Replace(k, "").Replace(" ", "").Replace("\"", "");
                // Every match's value is appended, so a key that appears twice yields both values
                // joined together.
                result += value;
                myMatch = myMatch.NextMatch();
            }
                return result;
        }

        private void GetFromJson(String json)
        {
            onnuri.imp_url = KeyFromValue(json, "imp_url");
            onnuri.ad_url = KeyFromValue(json, "ad_url");
            onnuri.imp_url_gadget = KeyFromValue(json, "imp_url_gadget");
            onnuri.refresh = KeyFromValue(json, "refresh");

        }
        /* report render complete event */
        private void SendRenderComplete()
        {
            try
            {
                StartCoroutine(ReportRenderComplete(onnuri.imp_url_gadget));
                StartCoroutine(ReportRenderComplete(onnuri.imp_url));

            }
            catch (Exception ex)
            {
                Debug.Log(TAG + "SendRenderComplete=" + ex.ToString());
            }
        }

        IEnumerator ReportRenderComplete(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Debug.Log(TAG + "ReportRenderComplete=" + www.text);
        }


        private void InitUrl()
        {
            m_invId = m_inv_id_order++;
            m_requestUrl = m_base_address + "adreq/?inv=" + m_invId + "&key=" + m_devKey + "&type=onnuri" + "&app=" + m_app;
            m_responseUrl = m_base_address + "adimpress/?inv=" + m_invId+ "&app=" + m_app;

            // The enumerator is created here and kept, so OnApplicationPause can stop and restart
            // this same loop.
            refreshLoop_coroutine = RefreshLoop();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus)
            {
                if (refreshLoop_coroutine != null)
                {
                    StopCoroutine(refreshLoop_coroutine);
                    // Restarting the same enumerator resumes it from its last yield, not from the
                    // top, so whatever it was waiting on is skipped.
                    StartCoroutine(refreshLoop_coroutine);
                }
            }
        }
    }
}
