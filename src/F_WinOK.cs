/*
 * Modal message box. InitUI must run once before CheckUI: it caches the panel, the label and the
 * button colliders, and it wires the click handlers. CheckUI shows the text and stores the
 * callbacks. Each button click hides the window before running its callback.
 */
using System;
using UnityEngine;

public class F_WinOK : MonoBehaviour {

	//UI
	private UIPanel mPanel;

	private UILabel LabelInfo;

	private BoxCollider OKCol; 

	private BoxCollider cancelCol; 

	private BoxCollider CloseCol; 

	//Button Action
	private Action okCallBack;
	private Action cancelBack;

	public void InitUI() {
		mPanel = transform.GetComponent<UIPanel>();
		LabelInfo = transform.Find ("Label").GetComponent<UILabel>();
		OKCol = transform.Find ("BTOK").GetComponent<BoxCollider>();
		cancelCol = transform.Find ("BTClose").GetComponent<BoxCollider>();

		UIEventTrigger trigger = transform.Find ("BTOK").gameObject.AddComponent<UIEventTrigger>();
		EventDelegate.Add(trigger.onClick, () => {
			ShowUI(false);
			if(okCallBack != null) {
				okCallBack();
			}
		});
		GameObject closeButton = transform.Find("BTClose").gameObject;
		UIEventTrigger closeTrigger = closeButton.AddComponent<UIEventTrigger>();
		EventDelegate.Add(closeTrigger.onClick, () => {
			ShowUI(false);
			if(cancelBack != null) {
				cancelBack();
			}else {
				// If no cancel callback is stored, closing the window quits the application.
				Application.Quit();
			}
		});
	}

	/// <summary>
	/// Create UI
	/// </summary>
	/// <param name="info">Info - 窗口内容</param>
	/// <param name="ok">Ok - 窗口回掉</param>
	/// <param name="cancel">Cancel - 右关闭按钮回掉</param>
	public void CheckUI(string info, Action ok ,Action cancel) {
		ShowUI(true);
		LabelInfo.text = info;
		okCallBack = ok;
		cancelBack = cancel;
	}

	/// <summary>
	/// 启用窗口
	/// </summary>
	public void ShowUI(bool active) {
		// The colliders are switched off along with the panel, so hidden buttons cannot take
		// clicks.
		OKCol.enabled = active;
		cancelCol.enabled = active;
		mPanel.enabled = active;
	}
}
