/*
 * On exact 4:3 screens, calls Adjust once in Awake on every non-null AuditionAdjustItem; other
 * ratios keep the layout.
 */
using UnityEngine;
using LoveDance.Client.Network;

public class AuditionPadAdjust : MonoBehaviour {
	[SerializeField]
	private AuditionAdjustItem[] mAdjustItem;

    void Awake() {
		bool isPad = IsPad();
		if (isPad) {
			AdjustPos();
		}
	}

	bool IsPad() {
		bool isPad = false;
		// 1024x768 gives 3072 on both sides and matches; 1920x1080 does not.
		if (Screen.width * 3 == Screen.height * 4) {
			isPad = true;
		}
		return isPad;
	}

	void AdjustPos() {
		for (int i = 0; i < mAdjustItem.Length; i++) {
			AuditionAdjustItem item = mAdjustItem[i];
            if(item != null){
                item.Adjust();
            }
		}
	}
}
