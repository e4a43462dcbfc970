using UnityEngine;

/// <summary>
/// This simple script shows how to attach items to characters. Create a bunch of empty
/// game objects as attachment points, and add this script to each. Then when you equip
/// something, simply call UpdateAttachments() below.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Slot type determines what item type can be attached to this object.
	/// </summary>

	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the existing child and creates nothing new.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Detach the current child
			if (mChild != null) Destroy(mChild);

			// Attach a new child
			if (mPrefab != null)
			{
				Transform t = transform;

				// Create the new child and set it up relative to the attachment point
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// Parenting first, then resetting the local values, places the child exactly on
				// the point, aligned to it, at its own scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
