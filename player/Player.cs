// The player: does the engine's part for the scripts. It builds the scenes "test" (the menu) and
// "highway_test" (the VR scene) from the scripts' own fields, with blank placeholder art, loads
// "test" and runs frames, handing the scripts the user's taps, touches, tilts and back key, one
// typed command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Runs one second of game time, prints the first screen, then runs one typed command per line
	/// until input ends or a script quits the app. Only show and errors print anything.
	/// </summary>
	public static void Main()
	{
		Start(1);
		Console.WriteLine(Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string answer = Do(line);
			if (answer != "") Console.WriteLine(answer);
		}
	}

	/// <summary>A fresh start of the app: the menu scene, loaded and run for that much game time.</summary>
	public static void Start(float seconds)
	{
		// Every shared static the previous run could have changed is reset here, so Start can be
		// called again in the same process. The scene names are bound to their builder methods
		// before the first Load.
		Engine.quit = false;
		Time.timeScale = 1;
		Time.time = 0;
		Input.touches = new Touch[0];
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Handheld.movie = null;
		Engine.Register("test", Menu);
		Engine.Register("highway_test", Highway);
		Engine.Load("test");
		// The initial wait goes through Do, so it runs the same frame loop as a typed "wait".
		Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Carries out one command and says what went wrong, or what "show" shows.</summary>
	public static string Do(string line)
	{
		// Only the command word is split off. For "hit truck cam", w[0] is "hit", rest is "truck
		// cam" (kept whole for paths and push text) and args is ["truck", "cam"].
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			// A blank line runs no frame.
			case "": return "";
			case "show": return Show();
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse the same way on every machine.
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "no time " + rest;
				// Frames run until Time.time reaches the end, relying on each Engine.Frame to
				// advance it. The 0.0001 slack stops a float sum of steps that lands just short of
				// the end from costing one extra frame. A zero or negative time runs no frame, and
				// a quit stops the loop early.
				float end = Time.time + seconds;
				while (Time.time < end - 0.0001f && !Engine.quit) Engine.Frame();
				return "";
			case "click":
			case "touch":
				// While a full-screen movie plays, a tap or touch ends it and reaches nothing else.
				if (Handheld.movie != null) Handheld.movie = null;
				else return w[0] == "click" ? Click(args) : Touch(args);
				// A tap that only dismisses the movie gets the one shared frame below. Click and
				// Touch run their own frame instead.
				break;
			case "open":
			case "close":
				// The whole rest is the path, so open and close set activeSelf on exactly that
				// object, inactive ones included.
				GameObject o = Find(rest);
				if (o == null) return "no object " + rest;
				o.SetActive(w[0] == "open");
				break;
			case "tilt":
				DeviceOrientation d;
				// Names match without regard to case ("landscapeleft"). Enum.TryParse also accepts
				// plain numbers. Only the device orientation changes here.
				if (!Enum.TryParse(rest, true, out d)) return "no orientation " + rest;
				Input.deviceOrientation = d;
				break;
			case "back":
				// Escape is held for exactly one frame, so a script polling GetKey sees one press.
				// Returning here skips the shared frame, so back costs one frame, not two.
				Input.keys.Add(KeyCode.Escape);
				Engine.Frame();
				Input.keys.Remove(KeyCode.Escape);
				return "";
			case "hit":
				// Exactly two words are needed: the object's path and the name given to the
				// collider it meets.
				GameObject hit = args.Length == 2 ? Find(args[0]) : null;
				if (hit == null) return "no object " + rest;
				// ToList snapshots the components, so a handler that adds or removes components
				// does not disturb the loop.
				foreach (MonoBehaviour b in hit.Components.OfType<MonoBehaviour>().ToList())
					b.Send("OnTriggerEnter", new Collider { name = args[1] });
				break;
			case "push":
				// Deliver only schedules the handlers through Engine.Later rather than calling
				// them here. The text keeps its inner spaces.
				UTNotifications.Manager.Instance.Deliver(rest);
				break;
			default: return "unknown command " + w[0];
		}
		// Each command that leaves the switch with break gets exactly one frame, so the scripts
		// react before the next command is read.
		Engine.Frame();
		return "";
	}

	/// <summary>
	/// The form is "click Type.Method [path]". It invokes a public parameterless method on a
	/// component, the way a UI button's handler would be called.
	/// </summary>
	static string Click(string[] args)
	{
		string[] cm = args.Length > 0 ? args[0].Split('.') : new string[0];
		// Anything other than exactly one dot fails. The type is matched by its simple name. Only
		// objects active in the hierarchy are searched, and the first matching component in
		// Engine.Objects order wins.
		Component c = cm.Length != 2 ? null : Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).FirstOrDefault(x => x.GetType().Name == cm[0]);
		// Type.EmptyTypes matches only an overload with no parameters, so private or parameterised
		// handlers give "no button".
		MethodInfo m = c == null ? null : c.GetType().GetMethod(cm[1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
		if (m == null) return "no button for " + (args.Length > 0 ? args[0] : "");
		// The optional path names the tapped object. It must exist and be active in the hierarchy.
		GameObject tapped = args.Length > 1 ? Find(args[1]) : null;
		if (args.Length > 1 && (tapped == null || !tapped.activeInHierarchy)) return "no object " + args[1];
		// Set even when no path is given, which clears the selection to null. One handler shared
		// by several buttons can then tell them apart.
		EventSystem.current.currentSelectedGameObject = tapped;
		Engine.Catch(() => m.Invoke(c, null));
		Engine.Frame();
		return "";
	}

	/// <summary>
	/// The form is "touch &lt;phase&gt; &lt;y&gt;" for one finger at x 0, or "touch none" to lift
	/// all fingers.
	/// </summary>
	static string Touch(string[] args)
	{
		TouchPhase phase;
		float y;
		// Phase names match without regard to case.
		if (args.Length == 1 && args[0] == "none") Input.touches = new Touch[0];
		else if (args.Length == 2 && Enum.TryParse(args[0], true, out phase) && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(0, y) } };
		else return "no touch " + string.Join(" ", args);
		// The frame sees the touch exactly as typed. For "touch began 300", that frame reads Began
		// at (0, 300); every later frame reads Stationary until the next touch command.
		Engine.Frame();
		// A finger that began or moved is then held still; one that ended is lifted.
		if (Input.touchCount == 1)
		{
			// For "touch ended 100", only that one frame sees Ended; afterwards touchCount is 0.
			if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) Input.touches = new Touch[0];
			else Input.touches[0].phase = TouchPhase.Stationary;
		}
		return "";
	}

	/// <summary>An object by name, or by a path of names from it down ("panels0/Button").</summary>
	public static GameObject Find(string path)
	{
		// The first name is looked up in Engine.Objects, and the first match wins, inactive or
		// not. Each later name steps down to a direct child with that name. A missing step at any
		// level gives null.
		string[] names = path.Split('/');
		// Names repeat across the scenes (Loading, AutoPlay, Pre1, Text), so a bare name yields
		// whichever comes first; a path such as "Reputation/Loading" picks one.
		GameObject o = Engine.Objects.FirstOrDefault(x => x.name == names[0]);
		foreach (string n in names.Skip(1))
		{
			Transform t = o == null ? null : o.transform.FindChild(n);
			o = t == null ? null : t.gameObject;
		}
		return o;
	}

	static string Show()
	{
		// The header line holds scene, game time to one decimal, and screen orientation.
		StringBuilder sb = new StringBuilder("scene " + Engine.scene + ", " + Time.time.ToString("0.0") + " s, screen " + Screen.orientation);
		if (Handheld.movie != null) sb.Append(", full screen movie " + Handheld.movie);
		foreach (GameObject root in Engine.Roots) Show(sb, root, "");
		return sb.ToString();
	}

	/// <summary>
	/// An inactive object returns before its children, so its whole subtree is left out. Components
	/// whose ToString is empty are dropped. Each level indents two more spaces.
	/// </summary>
	static void Show(StringBuilder sb, GameObject o, string indent)
	{
		if (!o.activeSelf) return;
		sb.Append("\n" + indent + o.name + ": " + string.Join("; ", o.Components.Select(c => c.ToString()).Where(s => s != "")));
		for (int i = 0; i < o.transform.childCount; i++) Show(sb, o.transform.GetChild(i).gameObject, indent + "  ");
	}

	/// <summary>
	/// Plain scene objects are made with Go; UI objects are made with Ui, which adds a
	/// RectTransform.
	/// </summary>
	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name);
		Place(o, parent, active);
		return o;
	}

	static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name, typeof(RectTransform));
		Place(o, parent, active);
		return o;
	}

	static void Place(GameObject o, GameObject parent, bool active)
	{
		// Parenting keeps the world position. A new object sits at the origin, so under a parent
		// away from the origin its localPosition becomes minus that parent's position. The
		// builders set localPosition only after parenting.
		if (parent != null) o.transform.parent = parent.transform;
		o.SetActive(active);
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		// Each label is a new UI child with its own Text, empty unless text is given.
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, GameObject parent, bool active = true)
	{
		return Ui(name, parent, active).AddComponent<Image>();
	}

	/// <summary>
	/// Each piece of art is a blank 64x64 texture. Its name is what show prints, so the screen says
	/// which art a script put where.
	/// </summary>
	static Texture2D Art(string name) { return new Texture2D(64, 64) { name = name }; }

	/// <summary>
	/// The sprite covers the whole texture and shares its name, e.g. "play play 64x64" in show.
	/// </summary>
	static Sprite Sprite(string name) { return new Sprite { name = name, texture = Art(name), textureRect = new Rect(0, 0, 64, 64) }; }

	static AudioSource Sound(GameObject o, string clip, float length)
	{
		AudioSource a = o.AddComponent<AudioSource>();
		// A null name leaves the source with no clip. The length is in seconds and appears in show
		// while the clip plays.
		a.clip = clip == null ? null : new AudioClip(clip, length);
		return a;
	}

	/// <summary>
	/// make is called with 0 to count-1 in order, which is where names such as Buttons0 to Buttons5
	/// come from.
	/// </summary>
	static List<T> Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToList(); }

	/// <summary>
	/// Builds the menu scene for the scripts' public fields. Objects created inactive are the pages
	/// the scripts open later.
	/// </summary>
	static void Menu()
	{
		GameObject maincam = Go("maincam", null);
		maincam.AddComponent<Camera>();
		GameObject ARcamera = Go("ARcamera", null, false);
		GameObject imagetarget = Go("imagetarget", null, false);
		Go("EventSystem", null).AddComponent<EventSystem>();
		Go("PushNotification", null).AddComponent<PushNotification>();
		Go("FcmToken", null).AddComponent<UTNotifications.FcmToken>();

		GameObject TimeMachine = Go("TimeMachine", null, false);
		GestureDetection gesture = TimeMachine.AddComponent<GestureDetection>();
		gesture.Instruction = Go("Instruction", TimeMachine);
		gesture.Photos = Many(16, i => Go("Photos" + i, TimeMachine));
		// PhotoY holds 0, 5, ... 75, one value per photo.
		gesture.PhotoY = Many(16, i => 5f * i);
		for (int i = 0; i < 16; i++)
		{
			GameObject photo = gesture.Photos[i];
			// Photo i sits at (0, -10i, -960 + 20i): photo 0 at (0, 0, -960), photo 15 at (0,
			// -150, -660).
			photo.transform.localPosition = new Vector3(0, -10 * i, -960 + 20 * i);
			photo.AddComponent<SpriteRenderer>().sprite = Sprite("photo" + i);
			photo.AddComponent<FadeAway>();
		}
		GameObject Prefab = Go("Prefab", null, false);
		GameObject balljoint = Go("balljoint", null, false);
		GameObject holder = Go("holder", balljoint);
		GameObject balljoint_text = Label("balljoint_text", Prefab, "Ball joint").gameObject;
		balljoint_text.SetActive(false);

		GameObject can = Ui("can", null);
		can.AddComponent<Canvas>();
		GameObject Home = Ui("Home", can);
		List<GameObject> Buttons = Many(6, i => Ui("Buttons" + i, Home));
		GameObject Hamburg = Ui("Hamburg", can);
		GameObject SideMenu = Ui("SideMenu", can);
		SideMenu.AddComponent<Animator>();
		List<GameObject> SideButtons = Many(7, i => Ui("SideButtons" + i, SideMenu));
		// Only the six home buttons get an Image. The seven side buttons carry labels only.
		Buttons.ForEach(b => b.AddComponent<Image>());
		foreach (List<GameObject> list in new[] { Buttons, SideButtons })
			for (int i = 0; i < list.Count; i++)
			{
				Label("Text", list[i]);
				// Id holds the button's index as text, "0" to "5" on Home and "0" to "6" in the
				// side menu.
				Label("Id", list[i], i.ToString());
			}
		GameObject Loading = Ui("Loading", can, false);
		GameObject BlueBackImage = Ui("BlueBackImage", can);

		GameObject Pre1 = Ui("Pre1", can, false);
		// Pre1 and Pre2 get audio sources with no clip; a script must set a clip before playing
		// one.
		Sound(Pre1, null, 0);
		Picture("AutoPlayImage", Pre1);
		GameObject Pre2 = Ui("Pre2", can, false);
		Sound(Pre2, null, 0);

		GameObject VideoPlayer = Ui("VideoPlayer", can, false);
		MediaPlayerCtrl scrMedia = VideoPlayer.AddComponent<MediaPlayerCtrl>();
		GameObject ThumbImage = Picture("Thumbline", VideoPlayer).gameObject;
		GameObject small = Ui("small", VideoPlayer);
		RawImage ri = small.AddComponent<RawImage>();
		GameObject load1 = Ui("load1", VideoPlayer, false);
		Image play1 = Picture("play1", VideoPlayer, false);
		play1.sprite = Sprite("play");
		PlayVideo playVideo = VideoPlayer.AddComponent<PlayVideo>();
		// PlayVideo and ChangeSlides (below) are handed the same scrMedia, load1, play1 and
		// thumbnail instances, so a change made through one script is what the other sees.
		playVideo.scrMedia = scrMedia;
		playVideo.load1 = load1;
		playVideo.thumb = ThumbImage;
		playVideo.play1 = play1.gameObject;
		// pl is the play button's own sprite, and pa is a separate pause sprite.
		playVideo.pl = play1.sprite;
		playVideo.pa = Sprite("pause");
		VideoPlayer.AddComponent<screen_rot>().scrMedia = scrMedia;

		GameObject DefaultPage = Ui("DefaultPage", can, false);
		Label("Text", Ui("Heading", DefaultPage));
		Label("Text", DefaultPage);
		GameObject MoreButton = Ui("MoreButton", DefaultPage, false);

		GameObject MorePage = Ui("MorePage", can, false);
		Label("Text", Ui("Heading", MorePage));
		GameObject Panels = Ui("Panels", MorePage);
		List<GameObject> panels = Many(4, i => Ui("panels" + i, Panels, false));
		List<GameObject> panelsImages = Many(4, i => Ui("panelsImages" + i, Panels, false));
		// Eight hidden panels get a Button picture plus Text and comments labels. The four text
		// panels get a Url label on the button; the four image panels get an Image there instead.
		// An example path is "Panels/panels2/Button/Url".
		foreach (GameObject panel in panels.Concat(panelsImages))
		{
			GameObject button = Picture("Button", panel).gameObject;
			if (panels.Contains(panel)) Label("Url", button);
			else Picture("Image", button);
			Label("Text", panel);
			Label("comments", panel);
		}
		GameObject MoreImage = Picture("MoreImage", MorePage, false).gameObject;

		GameObject Disclaimer = Ui("Disclaimer", can, false);
		Picture("AutoPlayImage", Disclaimer).sprite = Sprite("disclaimer");
		GameObject NextBtn = Ui("NextBtn", Disclaimer);

		GameObject Vr_mode_page = Ui("Vr_mode_page", can, false);
		to_VR toVR = Vr_mode_page.AddComponent<to_VR>();
		toVR.headset = Label("headset", Vr_mode_page, "Headset");
		toVR.can = can;

		approval approval = Ui("approval", can).AddComponent<approval>();
		approval.ARcamera = ARcamera;
		// approval's camera belongs to the inactive ARcamera, not to maincam.
		approval.cam = ARcamera.AddComponent<Camera>();
		approval.imagetarget = imagetarget;
		approval.canvas = can;
		approval.maincam = maincam;
		approval.ar_page = Ui("ar_page", can, false);

		ChangeSlides slides = can.AddComponent<ChangeSlides>();
		slides.TimeMachine = TimeMachine;
		slides.Prefab = Prefab;
		slides.SideMenu = SideMenu;
		slides.NextBtn = NextBtn;
		slides.DefaultSprite = Sprite("default");
		slides.Home = Home;
		slides.Pre1 = Pre1;
		slides.Pre2 = Pre2;
		slides.DefaultPage = DefaultPage;
		slides.MorePage = MorePage;
		slides.VideoPlayer = VideoPlayer;
		slides.scrMedia = scrMedia;
		slides.ri = ri;
		slides.bl = Art("blank");
		slides.small = small.transform;
		slides.load1 = load1;
		slides.play1 = play1.gameObject;
		slides.ThumbImage = ThumbImage;
		slides.can = can;
		slides.BlueBackImage = BlueBackImage;
		slides.Panels = Panels;
		slides.Disclaimer = Disclaimer;
		slides.MoreImage = MoreImage;
		slides.Vr_mode_page = Vr_mode_page;

		HomeData homeData = can.AddComponent<HomeData>();
		homeData.Buttons = Buttons;
		// Titles starts as an empty list.
		homeData.Titles = new List<GameObject>();
		homeData.Loading = Loading;
		homeData.SideButtons = SideButtons;
		can.AddComponent<Hamburger>().Hamburg = Hamburg;
		can.AddComponent<VideoController>();

		DataForPre1 pre1Data = Pre1.AddComponent<DataForPre1>();
		// DataForPre1 gets the very same default sprite instance as ChangeSlides.
		pre1Data.DefaultSprite = slides.DefaultSprite;
		pre1Data.Loading = Loading;
		pre1Data.Pre1 = Pre1;
		pre1Data.Pre2 = Pre2;
		DataForPre2 pre2Data = Pre2.AddComponent<DataForPre2>();
		pre2Data.TimeMachine = TimeMachine;
		pre2Data.VideoPlayer = VideoPlayer;
		pre2Data.scrMedia = scrMedia;
		pre2Data.PreFabModel = Prefab;
		pre2Data.Loading = Loading;
		pre2Data.Pre2 = Pre2;
		pre2Data.balljoint = balljoint.transform;
		pre2Data.holder = holder.transform;
		pre2Data.balljoint_text = balljoint_text;
		DataForDefaultPage defaultData = DefaultPage.AddComponent<DataForDefaultPage>();
		defaultData.MoreButton = MoreButton;
		defaultData.MorePage = MorePage;
		defaultData.VideoPlayer = VideoPlayer;
		defaultData.scrMedia = scrMedia;
		defaultData.Loading = Loading;
		defaultData.DefaultPage = DefaultPage;
		DataFoMoretPage moreData = MorePage.AddComponent<DataFoMoretPage>();
		moreData.panels = panels;
		moreData.panelsImages = panelsImages;
		moreData.Loading = Loading;
		moreData.MorePage = MorePage;

		// Both pages are built last and hidden under the same canvas. They make their own Loading
		// and AutoPlay objects, so those names occur more than once.
		ReputationPage(can);
		EngineeringPage(can);
	}

	static void ReputationPage(GameObject can)
	{
		GameObject Reputation = Ui("Reputation", can, false);
		GameObject AutoPlay = Ui("AutoPlay", Reputation);
		GameObject Slider = Ui("Slider", Reputation);
		// This second Pre1 lives under Slider, apart from the canvas's Pre1.
		GameObject Pre1 = Ui("Pre1", Slider);
		GameObject Pre2Reputation = Ui("Pre2Reputation", Slider, false);
		// This source plays on awake but has no clip.
		Sound(Pre2Reputation, null, 0).playOnAwake = true;
		Pre1.AddComponent<HideSlide>().Pre2 = Pre2Reputation;
		GameObject ReputationDefault = Ui("ReputationDefault", Slider, false);
		Label("Text", Ui("Heading", ReputationDefault));
		Label("Text", ReputationDefault);
		GameObject ReputationMore = Ui("ReputationMore", Slider, false);
		for (int i = 0; i < 3; i++)
		{
			GameObject item = Ui("More" + i, ReputationMore);
			Picture("Image", item);
			Label("Text", item);
			Label("comments", item);
		}
		StartSliding sliding = Reputation.AddComponent<StartSliding>();
		sliding.AutoPlay = AutoPlay;
		sliding.Slider = Slider;
		AutoPlay.AddComponent<HindeAutoPlay>().Slider = Slider;

		startindependant independant = ReputationDefault.AddComponent<startindependant>();
		// A separate AutoPlay under ReputationDefault, not the one at the top of Reputation.
		independant.AutoPlay = Ui("AutoPlay", ReputationDefault);
		independant.thumb = Picture("Thumbline", ReputationDefault).gameObject;
		independant.videoplayer = Ui("videoplayer", ReputationDefault, false);
		independant.scrMedia = independant.videoplayer.AddComponent<MediaPlayerCtrl>();

		ReputationData data = Reputation.AddComponent<ReputationData>();
		data.ReputationDefault = ReputationDefault;
		data.ReputationMore = ReputationMore;
		data.Loading = Ui("Loading", Reputation, false);
		data.Pre1Image = Picture("Pre1Image", Pre1).gameObject;
		data.Pre2Reputation = Pre2Reputation;
	}

	static void EngineeringPage(GameObject can)
	{
		GameObject Engineering = Ui("Engineering", can, false);
		GameObject AutoPlay = Ui("AutoPlay", Engineering);
		GameObject Pre1Engineering = Ui("Pre1Engineering", Engineering, false);
		Picture("AutoPlayImage", Pre1Engineering);
		startEngineering start = Engineering.AddComponent<startEngineering>();
		start.AutoPlay = AutoPlay;
		start.enggImage = Pre1Engineering;
		EngineeringData data = Engineering.AddComponent<EngineeringData>();
		data.Pre1Engineering = Pre1Engineering;
		// Pre2Engineering is a plain object with no RectTransform. It and the two Engineering
		// pages start active, but the hidden Engineering parent keeps them out of show.
		data.Pre2Engineering = Go("Pre2Engineering", Engineering);
		data.EngineeringDefault = Ui("EngineeringDefault", Engineering);
		Label("Text", Ui("Heading", data.EngineeringDefault));
		Label("Text", data.EngineeringDefault);
		data.EngineeringMore = Ui("EngineeringMore", Engineering);
		data.Loading = Ui("Loading", Engineering, false);
		data.balljoint_text = Label("balljoint_text", Engineering, "Ball joint").gameObject;
		data.balljoint_text.SetActive(false);
	}

	/// <summary>
	/// Builds the VR scene for the change and cam_hit_truck scripts.
	/// </summary>
	static void Highway()
	{
		GvrViewer viewer = Go("GvrViewer", null).AddComponent<GvrViewer>();
		GameObject truck = Go("truck", null);
		Animation anim = truck.AddComponent<Animation>();
		GameObject empty = Go("Empty", Go("rig", truck));
		GameObject camholder = Go("camholder", null);
		Sound(camholder, "wind", 20).playOnAwake = true;
		GameObject cam = Go("cam", camholder);
		cam.AddComponent<Camera>();
		cam.AddComponent<GvrHead>();
		GameObject cars = Go("cars", null);
		// These names count from 1, unlike the other lists. Car i sits at x = 5i, so car3 is at
		// (10, 0, 0). Every car gets speed 10 and a 5-second engine sound.
		List<GameObject> car = Many(7, i => Go("car" + (i + 1), cars));
		for (int i = 0; i < car.Count; i++)
		{
			Sound(car[i], "engine", 5).playOnAwake = true;
			car[i].AddComponent<car_move>().speed = 10;
			car[i].transform.localPosition = new Vector3(5 * i, 0, 0);
		}
		Transform board = Go("board", null, false).transform;
		// The board's yes and no renderers start with no sprite.
		Go("yes", board.gameObject).AddComponent<SpriteRenderer>();
		Go("no", board.gameObject).AddComponent<SpriteRenderer>();

		GameObject vrPlayer = Go("change", null);
		Sound(vrPlayer, null, 0);
		change change = vrPlayer.AddComponent<change>();
		change.cars = cars.transform;
		change.cube = Go("cube", null, false).transform;
		change.yes = Sprite("yes");
		change.no = Sprite("no");
		change.black = Art("black");
		change.board = board;
		change.TList = Many<Texture>(4, i => Art("question" + (i + 1)));
		change.plane = Go("plane", null).transform;
		change.plane.gameObject.AddComponent<Renderer>();
		change.cam = cam.transform;
		change.sphere = Go("sphere", null, false).transform;
		// The question clips last 4 to 7 seconds: question1 is 4 s and question4 is 7 s.
		change.VR_Q = Many(4, i => new AudioClip("question" + (i + 1), 4 + i));
		change.intro1 = new AudioClip("intro", 28);
		change.billboard = Go("billboard", null, false);
		change.yes1 = Go("yes1", null, false);
		change.no1 = Go("no1", null, false);
		change.odometer = Go("odometer", null);
		change.ball_joint = Go("ball_joint", null);
		change.sl1 = Go("sl1", null, false);
		change.sr1 = Go("sr1", null, false);
		change.scrmedia_l1 = change.sl1.AddComponent<MediaPlayerCtrl_VR>();
		change.scrmedia_r1 = change.sr1.AddComponent<MediaPlayerCtrl_VR>();
		change.getstarted = new AudioClip("getstarted", 3);
		change.reset_audio = Many(4, i => new AudioClip("retry" + (i + 1), 2));
		change.truck = truck;
		change.moog_thallu1 = Art("closing1");
		change.moog_thallu2 = Art("closing2");
		change.moog_thallu3 = Art("closing3");
		// change is handed cars 1 to 3, and cam_hit_truck below is handed all seven.
		change.car1 = car[0];
		change.car2 = car[1];
		change.car3 = car[2];
		change.camholder = camholder;
		change.thallu = new AudioClip("closing", 26);

		GameObject crash = Go("cam_hit_truck", null);
		Sound(crash, "truck", 10).playOnAwake = true;
		cam_hit_truck hit = crash.AddComponent<cam_hit_truck>();
		hit.cam = cam.transform;
		hit.empty = empty.transform;
		hit.anim = anim;
		hit.car1 = car[0];
		hit.car2 = car[1];
		hit.car3 = car[2];
		hit.car4 = car[3];
		hit.car5 = car[4];
		hit.car6 = car[5];
		hit.car7 = car[6];
		hit.crrash = new AudioClip("crash", 2);
		hit.ambience = Sound(Go("ambience", null), "ambience", 30);
		hit.g = viewer;

		GameObject rorate = Go("rorate", null);
		// Eleven hidden frames, frame0 to frame10, exist before the rorate component is added.
		for (int i = 0; i < 11; i++) Go("frame" + i, rorate, false);
		rorate.AddComponent<rorate>();
		Go("truckcrash", null).AddComponent<truckcrash>();
	}
}
