using UnityEngine;
using Dravevia;

/// <summary>
/// The rate-this-app prompt, shown by Grid when PlayerProgress's counters allow. Agreeing opens the
/// store page and raises onRateNowOk.
/// </summary>
public static class RateThisApp
{
	public static event System.Action onRateNowOk;

	static NuiContainer container;

	public static void Create(NuiRoot root)
	{
		// Example subscribes after this runs, so a rebuilt Main scene does not pile up subscribers.
		onRateNowOk = null;

		container = NuiContainer.Create("ratethisappContainer", new Vector2(0f, 0f));
		container.parent = root;
		NuiPicture box = NuiPicture.Create("ratethisappbox", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "PopupBox.png", 3);
		box.parent = container;
		NuiFlowingText text = NuiFlowingText.Create("ratethisapptext", Example.comp.popupFontRenderer, new Vector2(0f, 150f), 500, TextHandler.GetString("ratethisappMess"), 0.5f, Grid.popuptextcol, 2);
		text.parent = container;

		NuiButton yes = NuiButton.Create("ratenowbutton", Example.comp.popupBlendRenderer, new Vector2(-120f, -200f), "Button_Tick.png", "Button_Tick.png", 2);
		yes.parent = container;
		yes.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Close();
			Popup2.comp.OpenURL("market://details?id=" + AndroidUtils.bundleid);
			if(onRateNowOk != null)
				onRateNowOk();
		};
		NuiButton no = NuiButton.Create("ratelaterbutton", Example.comp.popupBlendRenderer, new Vector2(120f, -200f), "Button_X.png", "Button_X.png", 2);
		no.parent = container;
		no.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			// Asked again two sections later, as LoadProgress does for an old refusal.
			PlayerProgress.howmanysectionsbeforeratethisapp = PlayerProgress.GetNumberOfSectionsCompleted() + 2;
			Close();
		};
		container.hiddenRecursive = true;
	}

	public static void Show()
	{
		container.hiddenRecursive = false;
		Grid.comp.gridtouch.disabledRecursive = true;
	}

	static void Close()
	{
		Sfx.instance.Play("select");
		container.hiddenRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = false;
		Grid.rateThisAppFlag = false;
	}
}
