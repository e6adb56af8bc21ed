/*
 * Tests the NGUI menu behaviours: panel and tab switching, fade and slide tweens, scroll arrows,
 * bar colour, NguiUtil helpers, the VR keyboard, scene loaders, the Android quit dialog and the ad
 * wrapper. Most tests build under an inactive root from Off, set references, then activate the
 * root so components start fully wired. Time moves through Engine.Run and Engine.Frame. Results
 * are read from widget state and from the Application, AndroidDialog and UM_AdManager records.
 */
using TelroTro;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Gives a panel that starts hidden, or a root that holds back its children's start-up until
	/// activated.
	/// </summary>
	static GameObject Off (string name, Transform parent)
	{
		var go = Make (name, parent);
		go.SetActive (false);
		return go;
	}

	// Panel buttons open their panel, close the last and select their tab; OpenSiblingPanel, DefaultPanelSelect, DefaultButton.
	[Fact]
	public void PanelsAndTabs ()
	{
		var root = Off ("root", null);
		var tabs = Make ("tabs", root.transform);
		var t1 = Make<ButtonRadioSwitchPanel> (tabs.transform, "t1");
		var t2 = Make<ButtonRadioSwitchPanel> (tabs.transform, "t2");
		t1.panel = Off ("tp1", root.transform);
		t2.panel = Off ("tp2", root.transform);
		var a = Make<OpenPanelButton> (root.transform, "a");
		var b = Make<OpenPanelButton> (root.transform, "b");
		a.targetPanel = Off ("pa", root.transform);
		b.targetPanel = Off ("pb", root.transform);
		a.targetTab = t1;
		b.targetTab = t2;
		var sib = Make<OpenSiblingPanel> (root.transform, "sib");
		sib.defaultButton = t2;
		sib.gameObject.SetActive (false);
		var sel = Make<DefaultPanelSelect> (root.transform, "sel");
		Make ("c1", sel.transform);
		sel.defaultPanel = Off ("c2", sel.transform).transform;
		var d = Make ("d", root.transform, typeof (OpenPanelButton));
		d.GetComponent<OpenPanelButton> ().targetPanel = Off ("pd", root.transform);
		d.AddComponent<DefaultButton> ();
		// Activating the root runs DefaultButton, which opens d's panel, and DefaultPanelSelect,
		// which hides the first child c1 and shows c2.
		root.SetActive (true);
		Assert.True (d.GetComponent<OpenPanelButton> ().targetPanel.activeSelf);
		Assert.False (sel.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (sel.defaultPanel.gameObject.activeSelf);
		// A panel button opens its panel and selects its tab. The next button closes the last
		// panel and the previous tab's panel.
		a.SendMessage ("OnPress", false);
		Assert.True (a.targetPanel.activeSelf && t1.panel.activeSelf);
		Assert.False (t2.panel.activeSelf);
		b.SendMessage ("OnPress", false);
		Assert.False (a.targetPanel.activeSelf || t1.panel.activeSelf);
		Assert.True (b.targetPanel.activeSelf && t2.panel.activeSelf);
		// Calling Open directly also closes the last panel opened, pb.
		OpenPanelButton.Open (a.targetPanel);
		Assert.True (a.targetPanel.activeSelf);
		Assert.False (b.targetPanel.activeSelf);
		// t1 is pressed, but enabling the sibling opener with defaultButton t2 selects t2 again.
		t1.OnPress (true);
		sib.gameObject.SetActive (true);
		Assert.True (t2.panel.activeSelf);
		Assert.False (t1.panel.activeSelf);
		// Without a default button, the opener shows its sibling panel each time it is enabled.
		sib.defaultButton = null;
		sib.sibling = t1.panel;
		sib.gameObject.SetActive (false);
		sib.gameObject.SetActive (true);
		Assert.True (t1.panel.activeSelf);
	}

	// FadeIn and SlideIn fly in on unscaled time and out on Dismiss, then deactivate; FadeButton toggles its FadeInOut.
	[Fact]
	public void Tweens ()
	{
		var root = Off ("root", null);
		var f = Make ("f", root.transform, typeof (UIWidget), typeof (FadeIn)).GetComponent<FadeIn> ();
		var s = Make<SlideIn> (root.transform, "s");
		f.fadeInSpeed = f.flyInSpeed = s.flyInSpeed = 2;
		f.flyInOrigin = s.flyInOrigin = new Vector3 (0, 100, 0);
		var w = f.GetComponent<UIWidget> ();
		// With timeScale 0, scaled time stands still, so the tweens must run on unscaled time; at
		// speed 2 they cover their range within each 0.6 s run.
		Time.timeScale = 0;
		root.SetActive (true);
		Assert.Equal (0, w.alpha);
		Assert.Equal (100, s.transform.localPosition.y);
		Engine.Run (0.6f);
		Assert.Equal (1, w.alpha);
		Assert.Equal (Vector3.zero, f.transform.localPosition);
		Assert.Equal (Vector3.zero, s.transform.localPosition);
		// Dismiss reverses both tweens back to the origin at y=100 and zero alpha, then
		// deactivates them.
		FadeIn.Dismiss ();
		SlideIn.Dismiss ();
		Engine.Run (0.6f);
		Assert.Equal (0, w.alpha);
		Assert.Equal (100, f.transform.localPosition.y);
		Assert.Equal (100, s.transform.localPosition.y);
		Assert.False (f.gameObject.activeSelf || s.gameObject.activeSelf);
		Time.timeScale = 1;
		var bar = Make ("bar", null, typeof (UIWidget), typeof (FadeInOut));
		var fio = bar.GetComponent<FadeInOut> ();
		fio.fadeInSpeed = fio.flyInSpeed = 2;
		var btn = Make ("btn", null, typeof (UISprite), typeof (FadeButton));
		btn.GetComponent<FadeButton> ().fadeBar = fio;
		// The bar starts hidden. Pressing tints the button grey, and each release toggles the bar.
		Engine.Run (0.6f);
		Assert.Equal (0, bar.GetComponent<UIWidget> ().alpha);
		btn.SendMessage ("OnPress", true);
		Assert.Equal (Color.gray, btn.GetComponent<UISprite> ().color);
		btn.SendMessage ("OnPress", false);
		Engine.Run (0.6f);
		Assert.Equal (1, bar.GetComponent<UIWidget> ().alpha);
		btn.SendMessage ("OnPress", false);
		Engine.Run (0.6f);
		Assert.Equal (0, bar.GetComponent<UIWidget> ().alpha);
	}

	// ScrollViewArrows hides the arrow at each end; ProgressBarColor follows the gradient.
	[Fact]
	public void ScrollArrowsAndBarColor ()
	{
		var root = Off ("root", null);
		var sv = Make<UIScrollView> (root.transform, "sv");
		sv.horizontalScrollBar = Make<UIProgressBar> (root.transform, "hb");
		// At value 0 the view is at its left end, so only the right arrow shows; at 1, after
		// StoppedMoving, only the left one does.
		sv.horizontalScrollBar.value = 0;
		var arrows = Make<ScrollViewArrows> (root.transform, "arrows");
		arrows.myScrollView = sv;
		arrows.leftArrow = Off ("l", root.transform);
		arrows.rightArrow = Off ("r", root.transform);
		root.SetActive (true);
		Assert.False (arrows.leftArrow.activeSelf);
		Assert.True (arrows.rightArrow.activeSelf);
		sv.horizontalScrollBar.value = 1;
		sv.StoppedMoving ();
		Assert.True (arrows.leftArrow.activeSelf);
		Assert.False (arrows.rightArrow.activeSelf);
		var pb = Make ("pb", null, typeof (UIProgressBar), typeof (ProgressBarColor));
		var pc = pb.GetComponent<ProgressBarColor> ();
		pc.sprite = Make<UISprite> (null, "sp");
		pc.gradient = new Gradient ();
		// A black-to-white gradient gives a grey equal to the bar value: 0.25 gives green 0.25,
		// and 1 gives white.
		pc.gradient.colorKeys = new[] { new GradientColorKey (Color.black, 0), new GradientColorKey (Color.white, 1) };
		pb.GetComponent<UIProgressBar> ().value = 0.25f;
		Engine.Frame ();
		Assert.Equal (0.25f, pc.sprite.color.g, 3);
		pb.GetComponent<UIProgressBar> ().value = 1;
		Engine.Frame ();
		Assert.Equal (Color.white, pc.sprite.color);
	}

	// NguiUtil sets sprites and (localized) text, fades in and out, and blinks over frames.
	[Fact]
	public void NguiUtilCalls ()
	{
		var s = Make<UISprite> (null, "s");
		s.SetSprite (new SpriteInfo ("gem", 40, 30));
		Assert.Equal (("gem", 40, 30), (s.spriteName, s.width, s.height));
		var l = Make<UILabel> (null, "l");
		l.SetText ("hi");
		Assert.Equal ("hi", l.text);
		l.SetLocalizedText ("A061");
		Assert.Equal ("Mission complete!", l.text);
		Engine.Frame ();
		// At speed 2 both FadeOut and FadeIn finish within 0.6 s.
		l.FadeOut (2);
		Engine.Run (0.6f);
		Assert.Equal (0, l.alpha);
		l.FadeIn (2);
		Engine.Run (0.6f);
		Assert.Equal (1, l.alpha);
		// Blink(5, 2) gives alpha high at 0.2 s, low at 0.4 s, high again at 0.6 s, and 0 by 0.9
		// s.
		l.Blink (5, 2);
		Engine.Run (0.2f);
		Assert.True (l.alpha > 0.8f);
		Engine.Run (0.2f);
		Assert.True (l.alpha < 0.2f);
		Engine.Run (0.2f);
		Assert.True (l.alpha > 0.8f);
		Engine.Run (0.3f);
		Assert.Equal (0, l.alpha);
	}

	// VRInput types into and backspaces the current field and moves the selection when switching.
	[Fact]
	public void VRKeyboard ()
	{
		var root = Off ("root", null);
		var i1 = Make<selectableItem> (root.transform, "i1");
		var i2 = Make<selectableItem> (root.transform, "i2");
		var vr = Make<VRInput> (root.transform, "vr");
		vr.inputs = new[] { Make<UILabel> (i1.transform, "l1"), Make<UILabel> (i2.transform, "l2") };
		root.SetActive (true);
		// After the first frame the first input's item is selected; type and backSpace act only on
		// the current input.
		Engine.Frame ();
		Assert.True (i1.isSelected);
		vr.type ("ab");
		vr.backSpace ();
		Assert.Equal ("a", vr.inputs [0].text);
		vr.setInput (vr.inputs [1]);
		Assert.False (i1.isSelected);
		Assert.True (i2.isSelected);
		vr.backSpace ();
		vr.type ("c");
		Assert.Equal (("a", "c"), (vr.inputs [0].text, vr.inputs [1].text));
	}

	// IntroTextScroll scrolls (faster while pressed), waits, fades and loads; AutoLoadScene loads additively, then goes.
	[Fact]
	public void SceneLoaders ()
	{
		var intro = Make ("intro", null, typeof (UILabel), typeof (IntroTextScroll)).GetComponent<IntroTextScroll> ();
		intro.targetPos = new Vector3 (0, 100, 0);
		intro.pressedSpeed = 5;
		intro.fadeSpeed = 2;
		intro.finishWaitTime = 5;
		intro.nextScene = 3;
		Engine.Run (0.5f);
		// Half a second of plain scrolling towards y=100 reaches about 50; holding the press
		// reaches 100 within 0.12 s.
		Assert.InRange (intro.transform.localPosition.y, 45, 55);
		intro.SendMessage ("OnPress", true);
		Engine.Run (0.12f);
		Assert.Equal (100, intro.transform.localPosition.y);
		Engine.Run (1);
		Assert.Equal (1, intro.GetComponent<UIWidget> ().alpha);
		// After release the label fades at speed 2, and level 3 loads once alpha reaches 0,
		// between 0.4 and 0.6 s later.
		intro.SendMessage ("OnPress", false);
		Engine.Run (0.4f);
		Assert.Empty (Application.loadedLevels);
		Engine.Run (0.2f);
		Assert.Equal (0, intro.GetComponent<UIWidget> ().alpha);
		Assert.Equal (new[] { 3 }, Application.loadedLevels);
		var auto = Make<AutoLoadScene> (null, "auto");
		auto.scene = 5;
		auto.delay = auto.delay2 = 1;
		// The additive load falls between 0.9 and 1.9 s. Shortly after, the object is destroyed,
		// which Unity's overloaded == null reports.
		Engine.Run (0.9f);
		Assert.Empty (Application.additiveLevels);
		Engine.Run (1);
		Assert.Equal (new[] { 5 }, Application.additiveLevels);
		Assert.True (auto != null);
		Engine.Run (0.2f);
		Assert.True (auto == null);
	}

	// The back key asks once; No returns to play with the key working again; Yes quits.
	[Fact]
	public void AndroidQuit ()
	{
		// current is cleared so a dialog left by another test does not count.
		AndroidDialog.current = null;
		AndroidQuitDialog.SetActive (true);
		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Frame ();
		var d = AndroidDialog.current;
		Assert.NotNull (d);
		// A second Escape while the dialog is open keeps the same one.
		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Frame ();
		Assert.Same (d, AndroidDialog.current);
		// After No the key works again and a new dialog opens without quitting; Yes then requests
		// the quit.
		d.Answer (AndroidDialogResult.NO);
		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Frame ();
		Assert.NotNull (AndroidDialog.current);
		Assert.NotSame (d, AndroidDialog.current);
		Assert.False (Application.quitRequested);
		AndroidDialog.current.Answer (AndroidDialogResult.YES);
		Assert.True (Application.quitRequested);
	}

	// Banners show on load or when asked, hide and refresh; the interstitial shows at most once per 120 s; a rewarded ad is unwatched unless the test finishes it.
	[Fact]
	public void Ads ()
	{
		AdsController.init ();
		var ads = UM_AdManager.instance;
		// prepareBanner(false) makes banner 1 without showing it; show, hide and refresh then
		// toggle it, and the refresh is counted once.
		AdsController.prepareBanner (false);
		var b = ads.banners [1];
		Assert.False (b.IsOnScreen);
		AdsController.showBanner ();
		Assert.True (b.IsOnScreen);
		AdsController.hideBanner ();
		Assert.False (b.IsOnScreen);
		AdsController.refreshBanner ();
		Assert.True (b.IsOnScreen);
		Assert.Equal (1, b.refreshes);
		// Retries each frame until the first interstitial shows, for at most 1000 frames.
		for (int i = 0; i < 1000 && ads.interstitialsShown == 0; i++) {
			AdsController.showInterstitial ();
			Engine.Frame (1);
		}
		AdsController.showInterstitial ();
		// 118 s later another request is refused; at 120 s the second one shows.
		Engine.Run (118, 1);
		AdsController.showInterstitial ();
		Assert.Equal (1, ads.interstitialsShown);
		Engine.Run (2, 1);
		AdsController.showInterstitial ();
		Assert.Equal (2, ads.interstitialsShown);
		// r starts as Finished, so reading Failed proves the callback ran.
		var r = ShowResult.Finished;
		AdsController.showRewardedAd (x => r = x);
		Assert.Equal (ShowResult.Failed, r);
		Advertisement.FinishNextAd ();
		AdsController.showRewardedAd (x => r = x);
		Assert.Equal (ShowResult.Finished, r);
		// Without an argument, prepareBanner puts the new banner on screen at once.
		AdsController.prepareBanner ();
		Assert.True (ads.banners [2].IsOnScreen);
	}
}
