using UnityEngine;
using G = Game_Main.GDTID;

/// <summary>
/// Builds a game scene "W_S" (world W, stage S; S 0 is the world map, "0_0" the opening and the
/// map of all worlds) with what its scripts look up: Game_Main and its parts, the ball, the
/// camera, the falling particles, stars, goal, game-over line, and on a map its portals.
/// Objects lie apart along x so that the host's touch command can reach each by name.
/// </summary>
public static class GameScenes
{
	/// <summary>
	/// The prefabs wait under this inactive holder, so that they neither run nor are found, as
	/// assets in Unity; a copy made by Instantiate has no parent and is active.
	/// </summary>
	static GameObject prefabs;

	public static void Build(string name)
	{
		string[] ws = name.Split('_');
		int world = int.Parse(ws[0]);
		int stage = int.Parse(ws[1]);

		prefabs = Scenes.Obj("Prefabs", null, Vector3.zero);
		prefabs.SetActive(false);
		GameObject cameraMode = Parts();

		GameObject main = Scenes.Obj("Game_Main", "Game_Main", Vector3.zero);
		Game_Main game = main.AddComponent<Game_Main>();
		game.style = new GUIStyle();
		game.CameraMode = cameraMode;

		GameObject player = Ball();
		MainCamera(player);
		Falling();

		Look(Scenes.Obj("GameoverLine", null, new Vector3(0, -10, 0))).AddComponent<GameoverLine>();

		if (stage == 0)
		{
			Map(world);
		}
		else
		{
			Stage(world, stage);
		}

		Scenes.Managers(main);
	}

	//--部品--

	/// <summary>
	/// Every part ID that the game scene's scripts show, hit, move or cut; returns the camera-mode
	/// panel with the zoom bar.
	/// </summary>
	static GameObject Parts()
	{
		int hud = (int)GDTImageData.NameID.Stage_set;
		int chibi = (int)GDTImageData.NameID.chibimira;
		int miss = (int)GDTImageData.NameID.miss_set;
		int clear = (int)GDTImageData.NameID.stageclear;
		int talk = (int)GDTImageData.NameID.talkset;

		// HUD: energy bar (cut from the top) and its ground, centred on one rectangle, weapon panel
		// (7 weapons), camera button, HP icons, switch time bars (cut from the right) and their
		// grounds.
		Centred(G.DefaultBar, hud, 20, 200, 40, 300);
		Centred(G.Bar, hud, 20, 200, 40, 300);
		Scenes.Part(G.Chibimira, chibi, 1100, 540, 160, 160);
		Scenes.Part(G.Special, hud, 1140, 20, 120, 120, 7);
		Scenes.Part(G.Cameramode, hud, 1140, 160, 120, 80);
		for (int i = 0; i < 5; ++i)
		{
			Scenes.Part(G.HP1 + i, hud, 80 + 50 * i, 20, 40, 40);
		}
		Scenes.Part(G.BlueBlockTime, hud, 80, 80, 300, 20, 1, false);
		Scenes.Part(G.BlueBlockTime_Default, hud, 80, 80, 300, 20, 1, false);
		Scenes.Part(G.YellowBlockTime, hud, 80, 110, 300, 20, 1, false);
		Scenes.Part(G.YellowBlockTime_Default, hud, 80, 110, 300, 20, 1, false);

		// Bubbles over the ball.
		for (int i = G.Fukidasi_Togetoge; i <= G.Fukidasi_pofu; ++i)
		{
			Scenes.Part(i, hud, 700, 180, 240, 160, 1, false);
		}
		for (int i = G.Fukidasi_WeapoinGet; i <= G.Fukidasi_WeapoinChange; ++i)
		{
			Scenes.Part(i, hud, 700, 180, 240, 160, 1, false);
		}

		// Camera mode: the zoom track (hit area) and its icon at the top, on a panel that waits
		// 117 higher, above the screen, and slides down into place in camera mode.
		GameObject panel = Scenes.Obj("CameraMode", null, Vector3.zero);
		Scenes.In(panel, Scenes.Part(G.ZoomPanda_Hit, hud, 340, 30, 600, 60));
		Scenes.In(panel, Scenes.Part(G.ZoomPanda, hud, 320, 20, 40, 80, 1, false));
		panel.transform.position = new Vector3(0, Game_Main.CameraModeMOVE_POINT, 0);

		// Pause: title, and the buttons with their hit areas. On a map only Title and Return show,
		// moved up by 280 into the places of Stage Select and Retry.
		Scenes.Part(G.PAUSE, hud, 440, 40, 400, 100, 1, false);
		Button(G.BackToStageSelect, G.BackToStageSelect_HIT, hud, 180);
		Button(G.ReTry, G.ReTry_HIT, hud, 300);
		Button(G.BackToTitle, G.BackToTitle_HIT, hud, 460);
		Button(G.Return, G.Return_HIT, hud, 580);

		Scenes.Part(G.READY, hud, 440, 260, 400, 200, 1, false);
		Scenes.Part(G.GO, hud, 440, 260, 400, 200, 1, false);
		Scenes.Part(G.STAGECLECR, clear, 340, 220, 600, 200, 1, false);
		Scenes.Part(G.GameOverMiss, miss, 440, 260, 400, 200, 1, false);

		// Grade screen and stage panel: grounds, rank, world and stage numbers, the name label, the
		// digits and where each number is drawn (the digit part at 0,0 is moved by the offset of
		// the point part).
		Scenes.Part(G.GRADE_StageResult, clear, 140, 60, 1000, 600, 1, false);
		Scenes.Part(G.GRADE_ClearRank, clear, 880, 380, 200, 200, 6, false);
		Scenes.Part(G.MEDARU, clear, 900, 160, 160, 160, 1, false);
		Scenes.Part(G.StageInfo_Ground, clear, 140, 60, 1000, 600, 1, false);
		Scenes.Part(G.StageInfo_Rank, clear, 880, 200, 200, 200, 6, false);
		Scenes.Part(G.StageInfo_WorldName, clear, 180, 90, 200, 60, 8, false);
		Scenes.Part(G.StageInfo_StageNumber, clear, 400, 90, 100, 60, 7, false);
		Scenes.Part(G.StageInfo_StageName, clear, 520, 90, 580, 60, 1, false);
		Scenes.Part(G.StageInfo_Number, clear, 0, 0, 30, 45, 12, false);
		Point(G.GRADE_GetStar, clear, 400, 200);
		Point(G.GRADE_CountPoint, clear, 400, 270);
		Point(G.GRADE_DamagePoint, clear, 400, 340);
		Point(G.GRADE_Score, clear, 400, 410);
		Point(G.GRADE_Time, clear, 400, 480);
		Point(G.StageInfo_GetStar, clear, 400, 220);
		Point(G.StageInfo_Score, clear, 400, 300);
		Point(G.StageInfo_BestTime, clear, 400, 380);
		Scenes.Part(G.StageInfo_Play_Hit, clear, 300, 540, 300, 90, 1, false);
		Scenes.Part(G.StageInfo_No_Hit, clear, 680, 540, 300, 90, 1, false);

		// Talk window at the top (moved down 80 for a tutorial, 530 for a talk over a picture),
		// the text place, the tails, portraits and name plates (placed by TextData's moves: x 200
		// to 1110 for both, y 0 for portraits, 700 to 750 for names).
		Scenes.Part(G.TextBarGround_Up, talk, 0, 0, 1280, 290, 1, false);
		Scenes.Part(G.TextBarGround_Buttom, talk, 0, 640, 1280, 80, 1, false);
		Scenes.Part(G.TextBarGround_waku, talk, 30, 10, 1220, 260, 1, false);
		Scenes.Part(G.TextBar, talk, 40, 0, 1200, 250, 1, false);
		Scenes.Part(G.TextBar_END_OP, talk, 40, -30, 1200, 200, 1, false);
		Scenes.Part(G.TextBarWriteText, talk, 80, 10, 1120, 60, 1, false);
		Scenes.Part(G.TextBarP1, talk, 300, 260, 60, 40, 1, false);
		Scenes.Part(G.TextBarP2, talk, 900, 260, 60, 40, 1, false);
		Scenes.Part(G.TextBarCheckP1, talk, 1180, 210, 40, 40, 1, false);
		Scenes.Part(G.TextBarCheckP2, talk, 1130, 210, 40, 40, 1, false);
		int[] face = {
			(int)GDTImageData.NameID.mira,
			(int)GDTImageData.NameID.yuruyuru,
			(int)GDTImageData.NameID.milfiyu,
			(int)GDTImageData.NameID.orihime,
			(int)GDTImageData.NameID.orihime,
			(int)GDTImageData.NameID.orihime,
		};
		for (int i = 0; i < 6; ++i)
		{
			Scenes.Part(G.Character_Name_MIRA + i, talk, -100, -440, 200, 50, 1, false);
			Scenes.Part(G.Character_MIRA + i, face[i], -150, 290, 300, 430, 10, false);
		}

		// TextData puts the speaker's portrait on depth -505 and the others on -504.
		Layer(-504);
		Layer(-505);

		// Endings: the two choices of each pass, their pictures, and the opening's picture.
		Scenes.Part(G.EndingMira, talk, 340, 200, 600, 100, 1, false);
		Scenes.Part(G.EndingOther, talk, 340, 360, 600, 100, 1, false);
		Scenes.Part(G.EndingYuYu, talk, 340, 200, 600, 100, 1, false);
		Scenes.Part(G.EndingMilleFeuille, talk, 340, 360, 600, 100, 1, false);
		Scenes.Part(G.EndingMira_BackGround, (int)GDTImageData.NameID.miraEND, 0, 0, 1280, 720, 1, false);
		Scenes.Part(G.EndingYuYu_BackGround, (int)GDTImageData.NameID.YURUYURUEND, 0, 0, 1280, 720, 1, false);
		Scenes.Part(G.EndingMilleFeuille_BackGround, (int)GDTImageData.NameID.MilleFeuilleEND, 0, 0, 1280, 720, 1, false);
		Scenes.Part(G.OPing_BackGround, (int)GDTImageData.NameID.op, 0, 0, 1280, 720, 1, false);

		return panel;
	}

	/// <summary>
	/// A pause button: the picture and its hit area over it (only the hit area takes clicks).
	/// </summary>
	static void Button(int picture, int hit, int tex, float y)
	{
		Scenes.Part(picture, tex, 490, y, 300, 100, 1, false);
		Scenes.Part(hit, tex, 490, y, 300, 100, 1, false);
	}

	/// <summary>
	/// A part anchored at its centre (GDTSetting.SenterSelectX/Y 0) on the rectangle x, y, w, h:
	/// HeightBar moves the cut bar down by half the height it loses, which keeps the bottom edge
	/// only for such a part.
	/// </summary>
	static void Centred(int id, int tex, float x, float y, float w, float h)
	{
		GDTSetting part = Scenes.Part(id, tex, x + w / 2, y + h / 2, w, h);
		part.SenterSelectX = 0;
		part.SenterSelectY = 0;
	}

	static void Layer(int depth)
	{
		Scenes.Obj("GDTLayer" + depth, "GDTLayer", Vector3.zero).AddComponent<GDTLayer>().depth = depth;
	}

	/// <summary>
	/// Where NumberDraw puts a number: a hidden part whose offset moves the digit part there.
	/// </summary>
	static void Point(int id, int tex, float x, float y)
	{
		GDTSetting part = Scenes.Part(id, tex, 0, 0, 30, 45, 1, false);
		part.directmove = new Vector2(x, y);
	}

	//--ボール・カメラ--

	static GameObject Ball()
	{
		GameObject player = Body("Player", "Player", new Vector3(0, 1, 0), false);
		player.AddComponent<Rigidbody>();
		Player p = player.AddComponent<Player>();
		p.power = 1;
		p.powerY = 1;
		p.move_type = 1;
		p.move_flame = 2;
		p.MTTexture = new Texture2D(16, 16);
		p.ripple = new My.RippleData();
		p.wakka = Prefab("Wakka", false);
		Look(p.wakka).AddComponent<Make_Wakka>();
		p.WindEffectDefault = Prefab("WindEffect", true);
		p.ShotEffect = Prefab("ShotEffect", false);
		Child(p.ShotEffect, "Fireworks").AddComponent<ParticleEmitter>();
		p.TrajectoryDefault = new GameObject[] { Prefab("Trajectory1", true), Prefab("Trajectory2", true) };

		GameObject shadow = Look(Scenes.Obj("Shadow", null, Vector3.zero));
		shadow.AddComponent<RaycastHitShadow>().GroundEffect = Prefab("GroundEffect", true);
		return player;
	}

	static void MainCamera(GameObject player)
	{
		GameObject obj = Scenes.Obj("Camera", "MainCamera", new Vector3(0, 6, -10));
		obj.AddComponent<UnityEngine.Camera>();
		Camera_Angle c = obj.AddComponent<Camera_Angle>();
		c.targetObj = player.transform;
		c.rotatetarget = obj.transform;
		c.angles = new Vector3(0, 30, 0);
		c.xspeed = 360;
		c.yspeed = 120;
		c.distance_Start = 8;
		c.distance_End = 30;
		c.yMinLimit = 5;
		c.yMaxLimit = 85;
		c.DistanceY = 1;
	}

	static void Falling()
	{
		FallParticle f = Scenes.Obj("FallParticle", null, new Vector3(0, 500, 0)).AddComponent<FallParticle>();
		string[] names = { "FallStar", "FallFource", "FallSnow", "FallWhiteCircle" };
		f.FallEffect = new GameObject[names.Length];
		for (int i = 0; i < names.Length; ++i)
		{
			f.FallEffect[i] = Prefab(names[i], true);
			f.FallEffect[i].particleEmitter.minEmission = 10;
			f.FallEffect[i].particleEmitter.maxEmission = 10;
			f.FallEffect[i].particleEmitter.maxSize = 5;
		}
	}

	//--ステージ--

	/// <summary>
	/// Stars "Star1".. (as many as the stage's star table asks, each under a holder that its pickup
	/// destroys), "Goal" past them, a weapon pickup "Weapon", on 1_1 the tutorial zone "Talk1"; on a boss stage "Boss" walking the
	/// markers "0".."3", and the goal tagged "GoalStar" for the boss to reach.
	/// </summary>
	static void Stage(int world, int stage)
	{
		int stars = StageSubData.GetStarData(world - 1, stage - 1);
		if (stars == 99)
		{
			stars = 3;
		}
		GameObject effect = Prefab("StarEffect", true);
		for (int i = 1; i <= stars; ++i)
		{
			GameObject holder = Scenes.Obj("StarHolder" + i, null, new Vector3(10 * i, 1, 0));
			GameObject star = Body("Star" + i, "ItemStar", holder.transform.position, true);
			star.transform.parent = holder.transform;
			star.AddComponent<ItemStar>().Effect = effect;
		}

		GameObject goal = Body("Goal", stage == 7 ? "GoalStar" : null, new Vector3(10 * (stars + 1), 1, 0), true);
		goal.AddComponent<GoalObject>();

		WeaponObject weapon = Body("Weapon", null, new Vector3(-10, 1, 0), true).AddComponent<WeaponObject>();
		weapon.number = 2;
		weapon.Effect = Prefab("WeaponEffect", true);

		if (world == 1 && stage == 1)
		{
			CommnicationObject talk = Body("Talk1", null, new Vector3(-20, 1, 0), true).AddComponent<CommnicationObject>();
			talk.TextName = "tutorial_01";
			talk.textnumber = 1;
		}

		if (stage == 7)
		{
			Boss boss = Body("Boss", null, new Vector3(0, 1, 50), true).AddComponent<Boss>();
			boss.gameObject.AddComponent<AudioSource>();
			for (int i = 0; i < 4; ++i)
			{
				Vector3 pos = new Vector3(i == 1 || i == 2 ? 30 : -30, 1, i < 2 ? 80 : 20);
				Body(i.ToString(), "BossRoute", pos, true).AddComponent<BossRoute>();
			}
		}
	}

	//--ワールドマップ--

	/// <summary>
	/// World 1..8: stage portals "Portal1".."Portal7", the portal back to the map of all worlds
	/// "World0" and the star sign "StarSign". "0_0": world portals "World1".."World8".
	/// </summary>
	static void Map(int world)
	{
		if (world == 0)
		{
			for (int i = 1; i <= 8; ++i)
			{
				WorldPortal(i, new Vector3(20 * i, 1, 40));
			}
			return;
		}

		Material lankMax = new Material { name = "LankMAX" };
		Material clear = new Material { name = "Clear" };
		Material nomal = new Material { name = "Nomal" };
		for (int i = 1; i <= 7; ++i)
		{
			GameObject portal = Body("Portal" + i, null, new Vector3(20 * i, 1, 40), true);
			Child(portal, "Stagenumber");
			Look(Child(portal, "Plane"));
			Look(Child(portal, "Capsule"));
			Sparkle(portal);
			SceneWarpStage s = portal.AddComponent<SceneWarpStage>();
			s.StageNumber = i;
			s.LankMAX = lankMax;
			s.Clear = clear;
			s.Nomal = nomal;
		}
		WorldPortal(0, new Vector3(-20, 1, 40));

		GameObject sign = Scenes.Obj("StarSign", null, new Vector3(0, 1, 60));
		foreach (string n in new string[] { "N1", "N2", "N3", "N4", "kanban" })
		{
			Look(Child(sign, n));
		}
		StageGetStar g = sign.AddComponent<StageGetStar>();
		g.MaterialNumber = new Material[10];
		for (int i = 0; i < 10; ++i)
		{
			g.MaterialNumber[i] = new Material { name = "Number" + i };
		}
	}

	static void WorldPortal(int number, Vector3 pos)
	{
		GameObject portal = Body("World" + number, null, pos, true);
		Child(portal, "Stagenumber");
		Look(Child(portal, "Cube"));
		Sparkle(portal);
		portal.AddComponent<SceneWarpWorld>().WoredNumber = number;
	}

	/// <summary>
	/// The sparkles a portal doubles when its stars are all taken.
	/// </summary>
	static void Sparkle(GameObject portal)
	{
		GameObject sparkle = Child(portal, "Sparkle Rising");
		foreach (string n in new string[] { "SparkleParticles", "SparkleParticlesSecondary" })
		{
			ParticleEmitter e = Child(sparkle, n).AddComponent<ParticleEmitter>();
			e.minSize = 1;
			e.maxSize = 2;
			e.minEmission = 5;
			e.maxEmission = 10;
			e.minEnergy = 1;
			e.maxEnergy = 2;
		}
	}

	//--道具--

	/// <summary>
	/// A visible object with a collider (a trigger where the script waits for OnTriggerEnter).
	/// </summary>
	static GameObject Body(string name, string tag, Vector3 pos, bool trigger)
	{
		GameObject obj = Look(Scenes.Obj(name, tag, pos));
		obj.AddComponent<Collider>().isTrigger = trigger;
		return obj;
	}

	static GameObject Look(GameObject obj)
	{
		obj.AddComponent<Renderer>().material = new Material { name = obj.name };
		return obj;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject obj = Scenes.Obj(name, null, parent.transform.position);
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// An effect or ripple for Instantiate.
	/// </summary>
	static GameObject Prefab(string name, bool emitter)
	{
		GameObject obj = Child(prefabs, name);
		if (emitter)
		{
			obj.AddComponent<ParticleEmitter>();
		}
		return obj;
	}
}
