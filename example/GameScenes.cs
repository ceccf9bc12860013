/*
 * Builds the game's two scenes in code and registers their builders with Engine.Scenes. Their
 * positions in that list are the build indices that Load and the streaming zones use. Each object
 * is created with its components in one call, placed relative to its parent with At, and wired by
 * filling the public fields the scripts read. Scene 0 holds the controller, money, timer and
 * pause; the player and car; the UIs; a police post; water; a gas pistol; three missions sharing
 * one panel; and a load and an unload zone for scene 1. Scene 1 holds only a town collider.
 */
using System;
using LocalizationWizard;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as the editor would hold them, built from the real scripts.
/// </summary>
public static class GameScenes
{
    public const int PlayerLayer = 8, CarLayer = 9;
    /// <summary>
    /// Bit masks of those layers: 1 &lt;&lt; 8 is 256, 1 &lt;&lt; 9 is 512, and both together make
    /// 768.
    /// </summary>
    const int PlayerMask = 1 << PlayerLayer, CarMask = 1 << CarLayer;

    /// <summary> Puts the scenes in the build list, loads scene 0 and plays its first frame. </summary>
    public static void Load()
    {
        // Cleared first so a second Load does not register the scenes twice. The list position is
        // the build index, so Scene0 is 0 and Scene1 is 1.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(Scene0);
        Engine.Scenes.Add(Scene1);
        SceneManager.LoadScene(0);
        // One Frame is stepped after loading; later wait commands step further.
        Engine.Step(Commands.Frame);
    }

    static GameObject Add(string name, Transform parent, params Type[] components)
    {
        // The components are added in the order given.
        var o = new GameObject(name, components);
        // worldPositionStays false keeps the local transform as it is, so At then places the child
        // relative to its parent; without a parent the object stays at the root.
        if (parent) o.transform.SetParent(parent, false);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Add(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Sets the local position and returns the object so calls can chain.
    /// </summary>
    static GameObject At(this GameObject o, float x, float y, float z)
    {
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static MissionTrigger Trigger(string name, Transform parent, MissionTrigger.Type type, bool active = true)
    {
        // BoxCollider comes before MissionTrigger, which requires a Collider on its object.
        var trigger = Add(name, parent, typeof(BoxCollider), typeof(MissionTrigger)).GetComponent<MissionTrigger>();
        trigger.type = type;
        // 768, so both the player on foot and the car set it off.
        trigger.mask = PlayerMask | CarMask;
        // Fields are set before deactivating, so an inactive trigger is already configured when it
        // is later switched on.
        trigger.gameObject.SetActive(active);
        return trigger;
    }

    static GameObject Human(string name, Transform parent)
    {
        // With a parent the human is a scene object; without one it comes from Engine.Prefab, as
        // for the taxi passengers.
        var human = parent ? Add(name, parent) : Engine.Prefab(name);
        human.AddComponent<MissionHuman>();
        human.AddComponent<Animator>();
        return human;
    }

    static void Scene0()
    {
        var game = Add<GameController>("game");
        var texts = Add<TextLocalizationManager>("localization").texts;
        texts["police_speed"] = "Speed limit exceeded";
        texts["police_hit"] = "You hit a police officer";
        texts["taxi_title"] = "Taxi";
        texts["taxi_seats"] = "Not enough seats in the car for all passengers";
        texts["victim_title"] = "Trunk";
        texts["victim_trunk_closed"] = "Open the trunk first";
        // PlayerMoney and GameController exist before the missions, whose Awake finds them with
        // FindObjectOfType.
        Add<PlayerMoney>("money");
        Add<GameTimer>("timer");
        var pause = Add<GamePause>("pause");
        // Adding a RectTransform replaces the plain Transform, so the cast holds.
        pause.pauseUI = (RectTransform)Add("pause_ui", pause.transform, typeof(RectTransform)).transform;

        var player = Add("player", null, typeof(BoxCollider), typeof(CharacterMotor), typeof(FPSInputController));
        // Layer 8 puts the player inside the mission triggers' mask.
        player.layer = PlayerLayer;
        Add<Weapon>("pistol", player.transform);

        // The player's car: three passenger seats, a trunk and a horn.
        var car = Add("car", null, typeof(Rigidbody), typeof(BoxCollider), typeof(RCC_CarControllerV3), typeof(RCC_EnterExitCar),
            typeof(CarBehaviour), typeof(CarStateHolder), typeof(Gasoline), typeof(CarMapProjectable)).At(0, 0, 10);
        // Layer 9 is the only layer the police post's mask accepts.
        car.layer = CarLayer;
        var exit = Add("car_exit", car.transform).At(-2, 0, 0);
        // Turned -90 degrees about y, so its forward points along the car's local -x, the side it
        // sits on.
        exit.transform.localRotation = Quaternion.Euler(0, -90, 0);
        car.GetComponent<RCC_EnterExitCar>().getOutPosition = exit.transform;
        car.GetComponent<CarStateHolder>().state = new CarState { id = "sedan" };
        var horn = Add("horn", car.transform, typeof(AudioSource), typeof(Horn));
        // Horn.Play and Stop use this AudioSource, so it must be wired here.
        horn.GetComponent<Horn>().source = horn.GetComponent<AudioSource>();
        for (int i = 1; i <= 3; i++)
        {
            var seat = Add<SitPlace>("seat" + i, car.transform);
            // Seat 2's door is on the right at x 1.5; seats 1 and 3 use the left at -1.5.
            seat.enterDoor = Add("door" + i, seat.transform).At(i == 2 ? 1.5f : -1.5f, 0, 0).transform;
        }
        // Two units behind the car's origin; CarTrunk.PutNext finds it through the current car's
        // controller.
        Add<CarTrunk>("trunk", car.transform).gameObject.At(0, 0, -2);
        // Car reads its scripts from the root object, so it is built after they are added.
        game.CurrentCar = new CarManager.Car(car);

        Add<RCC_Camera>("car_camera");
        Add<FPSCanvas>("fps_canvas");
        Add<GasolineUI>("gasoline_ui", Add<CarCanvas>("car_canvas").transform);
        Add<InteractiveMap>("map");
        var popup = Add<UIPopup>("popup");
        popup.popup = Add<GUIGroup>("popup_panel", popup.transform);
        popup.title = Add<Text>("popup_title", popup.popup.transform);
        popup.message = Add<Text>("popup_message", popup.popup.transform);
        // Hidden until shown, since GUIGroup shows and hides by the active state.
        popup.popup.gameObject.SetActive(false);
        var shop = Add<ShopBehaviour>("shop");
        shop.screen = Add<GUIGroup>("shop_screen", shop.transform);
        shop.screen.gameObject.SetActive(false);

        // Police post: the UI, the prefabs it spawns and the post with its inner zone.
        var police = Add<PoliceUI>("police_ui");
        police.ui = Add("police_panel", police.transform, typeof(GUIGroup), typeof(Image)).GetComponent<GUIGroup>();
        police.image = police.ui.GetComponent<Image>();
        police.speedText = Add<Text>("speed_limit", police.ui.transform);
        police.speedLimitText = Add<Text>("speed_warning", police.ui.transform);
        // Green at key time 0, shading to red at 1.
        police.speedColorGradient.colorKeys = new[] { new GradientColorKey(new Color(0, 1, 0), 0), new GradientColorKey(new Color(1, 0, 0), 1) };
        police.stopUI = Add<GUIGroup>("stop_panel", police.transform);
        police.reasonText = Add<Text>("reason", police.stopUI.transform);
        police.priceText = Add<Text>("price", police.transform);
        police.speedLimitReasonTextId = "police_speed";
        police.hitPolicemanReasonTextId = "police_hit";

        // The police car and policeman come from Engine.Prefab rather than Add, and the post holds
        // them in cars and policemans.
        var policeCar = Engine.Prefab("police_car");
        var policeHorn = Add("police_horn", policeCar.transform, typeof(AudioSource), typeof(Horn));
        policeHorn.GetComponent<Horn>().source = policeHorn.GetComponent<AudioSource>();
        var blinker = Add<PoliceBlinker>("blinker", policeCar.transform);
        Add<LensFlare>("flare_red", blinker.transform);
        Add<LensFlare>("flare_blue", blinker.transform);
        var policeman = Engine.Prefab("policeman");
        policeman.AddComponent<BoxCollider>();
        policeman.AddComponent<Animator>();
        policeman.AddComponent<Policeman>();

        // The post sits at z 100, and its mask admits only the car layer.
        var post = Add("post", null, typeof(BoxCollider), typeof(PolicePost)).At(0, 0, 100).GetComponent<PolicePost>();
        post.mask = CarMask;
        post.carSpawn = Add("car_spawn", post.transform).At(5, 0, 0).transform;
        post.policemanSpawn = Add("policeman_spawn", post.transform).At(3, 0, 0).transform;
        post.cars = new[] { policeCar };
        post.policemans = new[] { policeman };
        // A second collider, with PolicePostTrigger, as a child of the post.
        Add("post_zone", post.transform, typeof(BoxCollider), typeof(PolicePostTrigger));

        // Water and drowning.
        var water = Add<DrowningController>("water");
        water.gameObject.At(0, -5, 200);
        water.playerLayer = PlayerMask;
        water.carLayer = CarMask;
        water.drownedUI = Add<GUIGroup>("drowned_ui");
        Add("underwater", water.transform, typeof(BoxCollider), typeof(DrowningTrigger));
        // underwater leaves its type unset, while surface is set to Surface.
        Add("surface", water.transform, typeof(BoxCollider), typeof(DrowningTrigger)).GetComponent<DrowningTrigger>().type = DrowningTrigger.Type.Surface;
        var drowning = Add<DrowningUI>("drowning_ui");
        drowning.ui = Add<GUIGroup>("drowning_panel", drowning.transform);
        drowning.drowningImage = Add<Image>("drowning_image", drowning.ui.transform);
        drowning.timerText = Add<Text>("drowning_timer", drowning.ui.transform);

        // At x 20, with a rope of two collider links and its own thumb.
        var gasPistol = Add("gas_pistol", null, typeof(Rigidbody), typeof(BoxCollider), typeof(GasPistol)).At(20, 0, 0);
        var rope = Add<UltimateRope>("rope", gasPistol.transform);
        Add<BoxCollider>("rope_link1", rope.transform);
        Add<BoxCollider>("rope_link2", rope.transform);
        Add<InteractiveThumb>("gas_thumb", gasPistol.transform);

        // Missions share one panel.
        var missionUI = Add<MissionUI>("mission_ui");
        missionUI.reward = Add<Text>("reward", missionUI.transform);
        missionUI.finalReward = Add<Text>("final_reward", missionUI.transform);
        // Inactive until a mission's JUMP trigger shows it; all three missions point to this one
        // panel.
        missionUI.gameObject.SetActive(false);

        var taxi = Add<TaxiMission>("taxi");
        taxi.gameObject.At(0, 0, 14);
        taxi.ui = missionUI;
        // Passenger templates come from Engine.Prefab, since Human gets no parent.
        taxi.humanPrefabs = new[] { Human("passenger_a", null), Human("passenger_b", null) };
        taxi.titleTextId = "taxi_title";
        taxi.messageTextId = "taxi_seats";
        taxi.destinationTargetTextId = "taxi_destination";
        // The start trigger sits at the mission's own position, z 14.
        Trigger("taxi_start", taxi.transform, MissionTrigger.Type.JUMP);
        // Local z 300 under the taxi at z 14, so the destination lies at world z 314.
        taxi.destination = Trigger("taxi_end", taxi.transform, MissionTrigger.Type.END).gameObject.At(0, 0, 300).transform;
        var points = Add<Points>("taxi_points", taxi.transform);
        points.points.Add(Add("taxi_point1", points.transform).At(3, 0, 0).transform);
        points.points.Add(Add("taxi_point2", points.transform).At(3, 0, 2).transform);

        var haul = Add<TrailerTransportation>("haul");
        haul.gameObject.At(-50, 0, 0);
        haul.ui = missionUI;
        haul.timeLimit = 120;
        haul.trailerTargetTextId = "haul_trailer";
        haul.destinationTargetTextId = "haul_destination";
        var trailer = Add("trailer", haul.transform, typeof(Rigidbody), typeof(BoxCollider), typeof(Trailer)).At(0, 0, 5);
        Add<TrailerInteractiveThumb>("trailer_thumb", trailer.transform);
        haul.trailer = trailer.GetComponent<Trailer>();
        Trigger("haul_start", haul.transform, MissionTrigger.Type.JUMP);
        // World position (-50, 0, 400): the haul object's offset plus this local one.
        haul.endTrigger = Trigger("haul_end", haul.transform, MissionTrigger.Type.END).gameObject.At(0, 0, 400).transform;

        var rescue = Add<VictimMission>("rescue");
        rescue.gameObject.At(10, 0, 10);
        rescue.ui = missionUI;
        // The victim stands at world (10, 0, 15); its MissionHuman goes to rescue.victim below.
        var victim = Human("victim", rescue.transform).At(0, 0, 5);
        Add<InteractiveThumb>("victim_thumb", victim.transform);
        Add<CameraTarget>("victim_marker", victim.transform);
        rescue.victim = victim.GetComponent<MissionHuman>();
        rescue.deadVictim = Add("dead_victim", rescue.transform).transform;
        rescue.bandits = new MissionHuman[2];
        for (int i = 0; i < 2; i++)
        {
            // x = 3i - 1 puts the two bandits at local x -1 and 2, which is world (9, 0, 18) and
            // (12, 0, 18).
            var bandit = Human("bandit" + (i + 1), rescue.transform).At(3 * i - 1, 0, 8);
            Add<CameraTarget>("bandit" + (i + 1) + "_marker", bandit.transform);
            rescue.bandits[i] = bandit.GetComponent<MissionHuman>();
        }
        // Both alternative END triggers are built inactive, so neither reports the player until
        // switched on.
        rescue.hucksterEndTrigger = Trigger("huckster", rescue.transform, MissionTrigger.Type.END, false).gameObject.At(0, 0, -300).transform;
        // The huckster trigger lies at world (10, 0, -290) and the airport trigger at (310, 0,
        // 10).
        rescue.airportEndTrigger = Trigger("airport", rescue.transform, MissionTrigger.Type.END, false).gameObject.At(300, 0, 0).transform;
        Trigger("rescue_start", rescue.transform, MissionTrigger.Type.JUMP);
        rescue.titleTextId = "victim_title";
        rescue.messageTrunkClosedId = "victim_trunk_closed";
        rescue.objectTargetTextId = "victim_body";
        rescue.destinationTargetTextId = "victim_destination";

        // Zones that stream in scene 1.
        foreach (var type in new[] { AdditionalSceneZone.ZoneType.LOAD, AdditionalSceneZone.ZoneType.UNLOAD })
        {
            // Names come from the enum: LOAD gives load_zone and UNLOAD gives unload_zone.
            var zone = Add(type.ToString().ToLower() + "_zone", null, typeof(BoxCollider), typeof(AdditionalSceneZone)).GetComponent<AdditionalSceneZone>();
            zone.type = type;
            zone.mask = PlayerMask | CarMask;
            // Index 1 is Scene1, the second builder registered in Load.
            zone.sceneIndex = 1;
        }
    }

    static void Scene1()
    {
        // The only object of scene 1, a collider 1000 units out along z.
        Add("town", null, typeof(BoxCollider)).At(0, 0, 1000);
    }
}
