/*
 * Drives morph-target blend weights from the local Y positions of child transforms. At Start it
 * gets the SkinnedMorphTargets on this object and links each matching named transform to a target
 * index. Each Update then copies that transform's localPosition.y into the weight. If the
 * component is missing, both steps are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlendWeightAnimationConnector : MonoBehaviour {
	
	private class BlendWeightLink {
		public Transform sourceTransform;
		public int dstWeightIndex;
	}
	
	private const string BLEND_SHAPE_ANIM_PREFIX = "BlendWeight_";
	private SkinnedMorphTargets morphTargets;
	private List<BlendWeightLink> blendWeightLinks;
	
	void Start () {
		morphTargets = gameObject.GetComponent<SkinnedMorphTargets>();
		if (morphTargets == null) {
			return;
		}
		InitializeLinks();
	}
	
	void Update () {
		if (morphTargets == null) {
			return;
		}
		foreach (BlendWeightLink link in blendWeightLinks) {
			morphTargets.blendWeights[link.dstWeightIndex] =
				link.sourceTransform.localPosition.y;
		}
	}
	
	private void InitializeLinks() {
		blendWeightLinks = new List<BlendWeightLink>();
		// GetComponentsInChildren also returns this object's own transform, so its name is checked
		// as well.
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transform in transforms) {
			if (!transform.name.StartsWith(BLEND_SHAPE_ANIM_PREFIX)) {
				continue;
			}
			// For example, "BlendWeight_Smile" yields "Smile", which matches a target named
			// "smile" because the comparison ignores case.
			string blendShapeName =
				transform.name.Substring(BLEND_SHAPE_ANIM_PREFIX.Length);
			
			// The loop does not stop at the first match, so a name shared by several targets adds
			// one link for each of them.
			for (int i = 0; i < morphTargets.morphTargets.Length; i++) {
				if (blendShapeName.Equals(morphTargets.morphTargets[i].name,
					System.StringComparison.OrdinalIgnoreCase)) {
					BlendWeightLink link = new BlendWeightLink();
					link.sourceTransform = transform;
					link.dstWeightIndex = i;
					blendWeightLinks.Add(link);
				}
			}
		}
	}
}
