// The Boot and Main scenes a Unity project keeps as assets: their objects and inspector values, built in code.
using System;
using System.Reflection;
using UnityEngine;
using Common;

namespace Player
{
	public static class Scenes
	{
		/// <summary>
		/// Each builder runs when Host loads the scene of that name.
		/// </summary>
		public static void Register()
		{
			Host.RegisterScene("Boot", BuildBoot);
			Host.RegisterScene("Main", BuildMain);
		}

		static string Setting(string name)
		{
			// An unset variable reads as an empty string, which is the value callers test for.
			return Environment.GetEnvironmentVariable(name) ?? "";
		}

		// During a scene build the engine holds Awake back until the build returns, so the values set here come first.
		static T Make<T>(string name) where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		static Camera MakeCamera(string name)
		{
			Camera c = Make<Camera>(name);
			// An orthographic size of 480 is half the view height, so each camera sees 960 units
			// from top to bottom.
			c.orthographicSize = 480;
			return c;
		}

		static TextAsset Text(string name)
		{
			return (TextAsset)Resources.Load(name, typeof(TextAsset));
		}

		static T Sheet<T>(string name) where T : CompoundTexture
		{
			// The material and the text asset share one resource name, and each call creates a new
			// asset.
			return Host.CreateAsset<T>(a => { a.loadFromResources = true; a.materialResource = name; a.textAssetResource = name; });
		}

		static ObjectListAsset Clips(float seconds, params string[] names)
		{
			// Each clip is created with no sample data, in stereo at 44100 samples a second: 120
			// seconds gives 5,292,000 samples and 1 second gives 44,100.
			return Host.CreateAsset<ObjectListAsset>(a => a.objects = Array.ConvertAll(names, n => (UnityEngine.Object)AudioClip.Create(n, (int)(seconds * 44100), 2, 44100, false)));
		}

		static NuiControlRenderer Renderer(string name, Camera camera, string atlas, string font)
		{
			NuiControlRenderer r = Make<NuiControlRenderer>(name);
			r.renderingCamera = camera;
			// A null name leaves that slot null, so font renderers get no atlas and atlas
			// renderers get no font.
			r.textureAtlasAsset = atlas == null ? null : Sheet<TextureAtlasAsset>(atlas);
			r.fontSheetAsset = font == null ? null : Sheet<FontSheetAsset>(font);
			return r;
		}

		static void BuildBoot()
		{
			string url = Setting("SUDOKU_DATA_URL");
			// These resources are loaded, in this order, into the single data list.
			string[] texts = { "ingametext", "WBSD_Puzzle", "config", "config_B", "WBSD_Achievements", "WBSD_Exchange", "WBSD_Exchange_B" };
			DataAsset data = Host.CreateAsset<DataAsset>(d => d.android = Host.CreateAsset<DataListAsset>(l => { l.name = "wbsd"; l.textAssets = Array.ConvertAll(texts, Text); }));

			// With no data server set, Boot goes straight on with the bundled texts.
			Make<global::Boot>("Boot").devSkipDownload = url == "";
			DataDownload download = Make<DataDownload>("DataDownload");
			// The same address serves as both the test bucket and the live bucket.
			download.testBucketUrl = url;
			download.liveBucketUrl = url;
			download.dataAsset = data;
			// Data sits on the DataDownload object, which survives the load of Main.
			download.gameObject.AddComponent<Data>().dataAsset = data;
			Make<Splash>("Splash");
		}

		static void BuildMain()
		{
			// CustomInput is made first, ahead of every control that reads touches.
			Make<CustomInput>("CustomInput");
			Camera camera = MakeCamera("Main Camera");
			// Background and grid content each have their own camera, and all three cameras have
			// the same size.
			Camera background = MakeCamera("Background Camera");
			Camera grid = MakeCamera("Grid Camera");

			// Start runs in this order: TextDataCreator fills its puzzles before Example sets everything up.
			Make<TextDataCreator>("TextDataCreator");
			Example example = Make<Example>("Example");
			example.referenceCamera = camera;
			example.pcam = background;
			// Renderers draw, and take touches, in the order they are made.
			example.backgroundSolidRenderer = Renderer("backgroundSolidRenderer", background, "atlas_main", null);
			example.gridBlendRenderer = Renderer("gridBlendRenderer", grid, "atlas_grid", null);
			example.gridFontRenderer = Renderer("gridFontRenderer", grid, null, "font_main");
			example.mainSolidRenderer = Renderer("mainSolidRenderer", camera, "atlas_main", null);
			example.mainBlendRenderer = Renderer("mainBlendRenderer", camera, "atlas_main", null);
			example.fontRenderer = Renderer("fontRenderer", camera, null, "font_main");
			example.fadeBlendRenderer = Renderer("fadeBlendRenderer", camera, "atlas_main", null);
			example.popupBlendRenderer = Renderer("popupBlendRenderer", camera, "atlas_popup", null);
			example.popupTrophyRenderer = Renderer("popupTrophyRenderer", camera, "atlas_trophy", null);
			example.popupFontRenderer = Renderer("popupFontRenderer", camera, null, "font_main");

			SpriteExample sprites = Make<SpriteExample>("SpriteExample");
			// The sprite to clone is parented under the SpriteExample transform.
			sprites.MainAtlasSpriteToClone = Make<SuSprite>("MainAtlasSprite");
			sprites.MainAtlasSpriteToClone.transform.parent = sprites.transform;
			sprites.fontSheetAsset = Sheet<FontSheetAsset>("font_main");

			Make<global::Main>("Main");
			Make<Grid>("Grid");
			Make<FrontEnd>("FrontEnd");
			Make<Titles>("Titles");
			Make<Info>("Info");
			Make<Popup>("Popup");
			Make<Popup2>("Popup2");
			Make<Tutorials>("Tutorials");
			Make<Achievements>("Achievements");
			Make<Quests>("Quests");
			Make<Exchange>("Exchange");
			Music music = Make<Music>("Music");
			// Music and Sfx each get an AudioSource on their own object, and their clip lists come
			// from Clips.
			music.gameObject.AddComponent<AudioSource>();
			music.clips = Clips(120, "music1", "music2");
			Sfx sfx = Make<Sfx>("Sfx");
			sfx.gameObject.AddComponent<AudioSource>();
			sfx.clips = Clips(1, "select", "xbutton", "backbutton", "Notification", "selectletter", "whoosh", "fanfare1", "fanfare2", "fanfare3", "nut_pickup1", "nut_pickup2", "nut_pickup3");
			Make<AndroidQuit>("AndroidQuit");
			Make<LocalNotifications>("LocalNotifications");
			Make<FacebookWBCW>("FacebookWBCW");
			Make<Twitter>("Twitter").twitterConfig = new Twitter.Config { key = "YOUR_TWITTER_KEY", secret = "YOUR_TWITTER_SECRET" };
			Make<GoogleIAPHelper>("GoogleIAPHelper");

			// Each manager below gets only its android or google configuration.
			Make<TJManager>("TJManager").android = new TJManager.Config { appId = "YOUR_TAPJOY_APP_ID" };
			Make<CBManager>("CBManager").android_google = new CBManager.Config { appId = "YOUR_CHARTBOOST_APP_ID", appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE" };
			FAAManager faa = Make<FAAManager>("FAAManager");
			faa.google = new FAAManager.Config { key = "YOUR_FLURRY_KEY", ads = FAA.Ads.Flurry };
			// FAARewards sits on the FAAManager object, which AndroidFAA's BroadcastMessage reaches.
			string rewards = Setting(RewardsServer.UrlSetting);
			FAARewards faaRewards = faa.gameObject.AddComponent<FAARewards>();
			// The setting is joined directly to the path words, so it must end with its own
			// separator. When the setting is unset, the two addresses are just retrieve and award.
			faaRewards.retrieveURL = rewards + "retrieve";
			faaRewards.awardURL = rewards + "award";
			Make<VGLManager>("VGLManager").android = new VGLManager.Settings { appId = "YOUR_VUNGLE_APP_ID" };
			IAPManager iap = Make<IAPManager>("IAPManager");
			// The settings object and the three event objects are created so that none of these
			// fields is left null.
			iap.android = new IAPManager.Settings();
			iap.onRequest = new IAPManager.OnRequestUnityEvent();
			iap.onPurchase = new IAPManager.OnPurchaseUnityEvent();
			iap.onRestore = new IAPManager.OnRestoreUnityEvent();
			Make<AMAManager>("AMAManager").google = new AMAManager.Settings { key = "YOUR_AMAZON_ADS_KEY" };
			Make<UAdsManager>("UAdsManager").android = new UAdsManager.Settings { gameId = "YOUR_UNITY_ADS_GAME_ID" };
			Make<SocialGamingManager>("SocialGamingManager").android = new SocialGamingManager.Settings();
			Make<VideoAdCascade>("VideoAdCascade");
			Make<InterstitialCascade>("InterstitialCascade");
			Make<BannerAds>("BannerAds").android = new BannerAds.Settings { FB_placement_id = "YOUR_FB_PLACEMENT_ID" };
			Make<ChartBoostAssistant>("ChartBoostAssistant");
			Make<FBAN>("FBAN").google = new FBAN.Settings();
			// AF keeps its credentials in a private serialized field.
			AF af = Make<AF>("AF");
			// The field must exist under this name, and its type must have a parameterless
			// constructor and public fields named key and id.
			FieldInfo google = typeof(AF).GetField("google", BindingFlags.NonPublic | BindingFlags.Instance);
			object credentials = Activator.CreateInstance(google.FieldType);
			google.FieldType.GetField("key").SetValue(credentials, "YOUR_APPSFLYER_KEY");
			google.FieldType.GetField("id").SetValue(credentials, AndroidUtils.bundleid);
			// The filled object is written back into the field only after both values are set.
			google.SetValue(af, credentials);
		}
	}
}
