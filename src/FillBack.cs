/*
 * Covers the screen edges with bars when the UI root is taller or wider than the 1280x720 layout.
 * Start first fills any unassigned bar widgets from children named left, right, top and bottom.
 * Fill then sizes, places and activates only the bars whose axis exceeds the layout.
 */
using UnityEngine;

public class FillBack : MonoBehaviour {

	public UIWidget left;
	public UIWidget right;
	public UIWidget top;
	public UIWidget bottom;

	private int initH = 720;
	private int initW = 1280;

	void Start() {
		Find();
		Fill();
	}

	void Find() {
		if (left == null) {
			left = gameObject.transform.Find("left").GetComponent<UIWidget>();
		}
		if (right == null) {
			right = gameObject.transform.Find("right").GetComponent<UIWidget>();
		}
		if (top == null) {
			top = gameObject.transform.Find("top").GetComponent<UIWidget>();
		}
		if (bottom == null) {
			bottom = gameObject.transform.Find("bottom").GetComponent<UIWidget>();
		}
	}

	void Fill() {
		UIRoot root = GetComponentInParent<UIRoot>();
		if (root != null) {
			int height = root.activeHeight;
			// The screen width is converted to UI units and floored, so it can be compared with
			// initW.
			int width = Mathf.FloorToInt(root.pixelSizeAdjustment * Screen.width);
			if (height > initH) {
				int barLength = 3000;
				// For height 800, edge is (800-720)/2 = 40, so each bar is 50 high and centred at
				// ±360. Edge never drops below 2.
				int edge = Mathf.Max(2, (height - initH) / 2);
				top.width = barLength;
				top.height = edge + 10;
				bottom.width = barLength;
				bottom.height = edge + 10;
				top.transform.localPosition = new Vector3(0f, height / 2f - edge, 0f);
				bottom.transform.localPosition = new Vector3(0f, -height / 2f + edge, 0f);
				top.gameObject.SetActive(true);
				bottom.gameObject.SetActive(true);
			}
			if (width > initW) {
				int edge = Mathf.Max(2, (width - initW) / 2);
				int barLength = 3000;
				left.width = edge + 10;
				left.height = barLength;
				right.width = edge + 10;
				right.height = barLength;
				// For width 1440, edge is 80, so the bars sit at ±640, on the edges of the 1280
				// layout.
				left.transform.localPosition = new Vector3(-width / 2f + edge, 0f, 0f);
				right.transform.localPosition = new Vector3(width / 2f - edge, 0f, 0f);
				left.gameObject.SetActive(true);
				right.gameObject.SetActive(true);
			}
		}
	}
}
