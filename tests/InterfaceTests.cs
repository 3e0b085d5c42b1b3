/*
 * Checks UI behaviour: the OK dialog's buttons and callbacks, letterbox bars at two screen shapes,
 * the language popup, and a button that shows or hides a target. Objects come from the Scene
 * helper or are built by hand, and event methods such as OnClick and Start are invoked with
 * SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine, the SDK and the loaders are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InterfaceTests
{
	[Fact]
	public void DialogShowsTextAndOkHidesItAndCallsOk()
	{
		F_WinOK dialog = Scene.Dialog();
		int oks = 0;
		// CheckUI sets the label text, shows the panel and stores the OK action; the cancel action
		// is null here.
		dialog.CheckUI("Download?", () => oks++, null);
		Assert.Equal("Download?", dialog.transform.Find("Label").GetComponent<UILabel>().text);
		Assert.True(dialog.GetComponent<UIPanel>().enabled);

		dialog.transform.Find("BTOK").gameObject.SendMessage("OnClick");
		Assert.Equal(1, oks);
		// OK runs its callback once and disables the panel.
		Assert.False(dialog.GetComponent<UIPanel>().enabled);
		// Hidden, its buttons take no clicks.
		dialog.transform.Find("BTOK").gameObject.SendMessage("OnClick");
		Assert.Equal(1, oks);
	}

	[Fact]
	public void DialogCloseCallsCancelOrElseQuits()
	{
		F_WinOK dialog = Scene.Dialog();
		GameObject close = dialog.transform.Find("BTClose").gameObject;
		int cancels = 0, quits = 0;
		Action quit = () => quits++;
		// Application.quitting counts quit requests, and the handler is removed in finally so it
		// cannot affect other tests.
		Application.quitting += quit;
		try
		{
			dialog.CheckUI("Quit?", null, () => cancels++);
			close.SendMessage("OnClick");
			// With a cancel action, Close runs it and does not quit.
			Assert.Equal((1, 0), (cancels, quits));
			dialog.CheckUI("Quit?", null, null);
			close.SendMessage("OnClick");
			// With no cancel action, Close quits the application instead.
			Assert.Equal((1, 1), (cancels, quits));
		}
		finally
		{
			Application.quitting -= quit;
		}
	}

	[Fact]
	public void LetterboxBarsFillAroundTheDesign()
	{
		// 4:3: the root is 960 high, so bars of 120 above and below (plus 10 of overlap).
		GameObject back = Scene.Letterbox(1280, 960);
		UIWidget top = back.transform.Find("top").GetComponent<UIWidget>();
		Assert.True(top.gameObject.activeSelf);
		// The design is 720 high, so the top bar sits at y 360 (720/2) and is 120+10=130 high.
		Assert.Equal((3000, 130, 360f), (top.width, top.height, top.transform.localPosition.y));
		Assert.Equal(-360f, back.transform.Find("bottom").transform.localPosition.y);
		Assert.False(back.transform.Find("left").gameObject.activeSelf);

		// 21:9: the screen is 1706 wide at 720 high, so bars of 213 left and right.
		back = Scene.Letterbox(2560, 1080);
		UIWidget right = back.transform.Find("right").GetComponent<UIWidget>();
		Assert.True(right.gameObject.activeSelf);
		// The right bar is 213+10=223 wide at x 640, half the 1280 design width; with a wide
		// screen, top and bottom stay hidden.
		Assert.Equal((223, 640f), (right.width, right.transform.localPosition.x));
		Assert.False(back.transform.Find("top").gameObject.activeSelf);
		// Restores the 1280x720 resolution for later tests.
		Screen.SetResolution(1280, 720, false);
	}

	[Fact]
	public void LanguageListHoldsTheKnownLanguagesAndAPickChangesTheLanguage()
	{
		var go = new GameObject("Language");
		UIPopupList list = go.AddComponent<UIPopupList>();
		go.AddComponent<LanguageSelection>();
		go.SendMessage("Start");
		// Start fills the popup with the known languages and selects the current one.
		Assert.Equal(new List<string> { "English", "Chinese" }, list.items);
		Assert.Equal(Localization.language, list.value);

		list.value = "Chinese";
		Assert.Equal("Chinese", Localization.language);
		// Sets the language back to English for the other tests.
		list.value = "English";
	}

	[Fact]
	public void ButtonClickSetsTheTargetsActiveState()
	{
		var target = new GameObject("Shop");
		var button = new GameObject("Button");
		UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
		activate.target = target;
		activate.state = false;
		// Each click sets the target's activeSelf to state, checked here both ways.
		button.SendMessage("OnClick");
		Assert.False(target.activeSelf);
		activate.state = true;
		button.SendMessage("OnClick");
		Assert.True(target.activeSelf);
	}
}
