/*
 * Drives the shop screen through one long scenario after seeding PlayerPrefs. It checks the offers
 * and save count shown when the shop is enabled, and the two outcomes of the video button
 * depending on whether a video was reported. It also checks the ShopFromUnity call each offer
 * records, and the saves and FWV characters that each answer message writes. The static
 * SystemExitAndroid flags are shared by the shop, the no-offers dialog and the Escape handler, so
 * the test resets them before checking slot 4. It ends by leaving through each of the three back
 * buttons in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop's offers, the activity's answers and the way back.</summary>
public class ShopTests
{
	[Fact]
	public void TheShopShowsItsOffersCallsTheActivityAndGrantsSavesOnItsAnswers()
	{
		Game.Begin();
		// FWV holds one character per offer, and at 000 every offer is expected to be shown; NOS
		// at 2 is the save count expected to appear as x2.
		PlayerPrefs.SetString("FWV", "000");
		PlayerPrefs.SetString("LNG", "3");
		PlayerPrefs.SetInt("NOS", 2);
		PlayerPrefs.SetInt("currentRankEngleski", 6);
		PlaySounds sounds = Game.Sounds();
		// The root is made with false and only activated further down, after every field is wired,
		// so the components never start with fields still unset.
		GameObject scene = Game.Make("Scene", null, false);
		GameObject screen = Game.Make("Shop", scene.transform);
		var shop = screen.AddComponent<Shop>();
		(shop.shopLayout, shop.pS, shop.anim) = (screen.transform, sounds, screen.AddComponent<Animator>());
		shop.noOfSaves = Game.Make("saves", screen.transform).AddComponent<TextMesh>();
		shop.videoButton = Game.Button("video", screen.transform, 0f, 3f);
		shop.facebookButton = Game.Button("facebook", screen.transform, 0f, 2f);
		shop.twitterButton = Game.Button("twitter", screen.transform, 0f, 1f);
		shop.youtubeButton = Game.Button("vk", screen.transform, 0f, 0f);
		shop.shareButton = Game.Button("share", screen.transform, 0f, -1f);
		shop.backButton = Game.Button("back to menu", screen.transform, -2f, 4.5f);
		shop.shopBackButton = Game.Button("back to settings", screen.transform, -2f, 4.5f);
		shop.shopBackProgressButton = Game.Button("back to progress", screen.transform, -2f, 4.5f);
		shop.startMenuLayout = Game.Make("Start menu", scene.transform, false).transform;
		shop.settingsScreen = Game.Make("Settings", scene.transform, false).transform;
		shop.progressScreen = Game.Make("Progress", scene.transform, false).transform;
		GameObject noOffers = Game.Make("No offers dialog", scene.transform, false);
		var noOffersDialog = noOffers.AddComponent<NoOffersAvailableDialogScript>();
		(noOffersDialog.noOffersAvailableDialog, noOffersDialog.pS) = (noOffers.transform, sounds);
		noOffersDialog.okButton = Game.Button("ok", noOffers.transform, 0f, -3f);
		shop.noOffersAvailableDialog = noOffers.transform;
		// Kept so the test can check that twitter moves into this spot once facebook is used up.
		Vector3 facebookPlace = shop.facebookButton.localPosition;
		Transform[] backs = { shop.backButton, shop.shopBackButton, shop.shopBackProgressButton };
		foreach (Transform back in backs)
		{
			// All three back buttons start hidden; the loop at the end shows each one only for its
			// own pass.
			back.gameObject.SetActive(false);
		}
		var backKey = scene.AddComponent<SystemExitAndroid>();
		(backKey.noOffersAvailableDialog, backKey.pS) = (noOffers.transform, sounds);
		scene.SetActive(true);

		Assert.True(new[] { shop.facebookButton, shop.twitterButton, shop.youtubeButton, shop.videoButton }.All(t => t.gameObject.activeSelf));
		Assert.Equal("x2", shop.noOfSaves.text);
		Assert.Contains("CheckForVideoFromUnity()", AndroidJavaObject.calls);

		Game.Frames();
		// The flags are static, so values left by earlier tests or by enabling the shop are
		// cleared before slot 4 is set by hand.
		System.Array.Clear(SystemExitAndroid.showedScreenOrDialog);
		SystemExitAndroid.showedScreenOrDialog[4] = true;
		Game.Tap(shop.videoButton);
		Assert.True(noOffers.activeSelf);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[4]);
		// Escape goes to the SystemExitAndroid on the scene root, which is expected to close the
		// dialog, set slot 4 again and leave slot 20 false.
		Game.Key(KeyCode.Escape);
		Assert.False(noOffers.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[4]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[20]);
		Game.Tap(shop.videoButton);
		Game.Tap(noOffersDialog.okButton);
		Assert.False(noOffers.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[4]);
		// Until this message arrives with true, tapping video opens the no-offers dialog; after
		// it, the same tap asks for a video ad.
		screen.SendMessage("VideoCheckedInAndroid", "true");
		Game.Tap(shop.videoButton);
		Assert.Equal("ShowVideoAds()", AndroidJavaObject.calls.Last());
		foreach (Transform offer in new[] { shop.facebookButton, shop.twitterButton, shop.youtubeButton, shop.shareButton })
		{
			Game.Tap(offer);
		}
		// Only the last four recorded calls are compared, one per tap, in tap order.
		Assert.Equal(new[] { "ShopFromUnity(facebook)", "ShopFromUnity(twitter)", "ShopFromUnity(vk)", "ShopFromUnity(share)" }, AndroidJavaObject.calls.Skip(AndroidJavaObject.calls.Count - 4));

		// Each granted save adds one: 2 becomes 3 after the video, and the facebook answer below
		// makes it 4.
		screen.SendMessage("RewardVideoWatched", "");
		Assert.Equal((3, "x3"), (PlayerPrefs.GetInt("NOS"), shop.noOfSaves.text));
		// Answering facebook sets the first FWV character (000 to 100), vk then sets the third
		// (101) and twitter the second (111).
		screen.SendMessage("ShoppingFinished", "facebook");
		Assert.False(shop.facebookButton.gameObject.activeSelf);
		Assert.Equal(facebookPlace, shop.twitterButton.localPosition);
		Assert.Equal(("100", 4), (PlayerPrefs.GetString("FWV"), PlayerPrefs.GetInt("NOS")));
		screen.SendMessage("ShoppingFinished", "vk");
		Assert.Equal("101", PlayerPrefs.GetString("FWV"));
		screen.SendMessage("ShoppingFinished", "twitter");
		Assert.Equal("111", PlayerPrefs.GetString("FWV"));

		shop.twitterButton.localPosition = new Vector3(0f, 1f, 0f);
		shop.facebookButton.gameObject.SetActive(true);
		// Toggling the screen checks that the layout is worked out again from FWV: facebook is
		// hidden again and twitter returns to facebook's spot.
		screen.SetActive(false);
		screen.SetActive(true);
		Assert.False(shop.facebookButton.gameObject.activeSelf);
		Assert.Equal(facebookPlace, shop.twitterButton.localPosition);

		(Transform back, Transform origin, int slot, System.Func<bool> from)[] ways =
		{
			(shop.backButton, shop.startMenuLayout, 0, () => SystemExitAndroid.shopFromStart),
			(shop.shopBackButton, shop.settingsScreen, 5, () => SystemExitAndroid.shopFromSettings),
			(shop.shopBackProgressButton, shop.progressScreen, 1, () => SystemExitAndroid.shopFromProgress),
		};
		foreach ((Transform back, Transform origin, int slot, System.Func<bool> from) in ways)
		{
			// All three flags are set before each pass, so the assertion proves that the tapped
			// button clears its own flag.
			SystemExitAndroid.shopFromStart = SystemExitAndroid.shopFromSettings = SystemExitAndroid.shopFromProgress = true;
			screen.SetActive(true);
			back.gameObject.SetActive(true);
			Game.Tap(back);
			Assert.True(origin.gameObject.activeSelf);
			Assert.False(screen.activeSelf || back.gameObject.activeSelf || from());
			Assert.True(SystemExitAndroid.showedScreenOrDialog[slot]);
			Assert.False(SystemExitAndroid.showedScreenOrDialog[4]);
		}
		// currentRankEngleski was seeded as 6, and leaving the shop is expected to leave
		// newRankEngleski at that same 6.
		Assert.Equal(6, PlayerPrefs.GetInt("newRankEngleski"));
	}
}
