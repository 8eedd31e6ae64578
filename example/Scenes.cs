// The five scenes in build order, built in code: only the objects the scripts look up or that their
// public fields point to, with those fields set as the editor would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The index in this array is the build index: Application.Load runs levels[loadedLevel], so
	/// LoadLevel(3) builds GamePlayScene, and reordering it changes which scene each index loads.
	/// </summary>
	public static Action[] levels = { MainMenuScene, CarSelectionScene, LevelSelectionScene, GamePlayScene, GameOverScene };

	static GameObject New(string name, GameObject parent, params Type[] components)
	{
		GameObject obj = new GameObject(name, components);
		// A null parent makes a root object, and Program.Show lists the roots when no name is
		// given.
		if (parent)
			obj.transform.parent = parent.transform;
		return obj;
	}

	// A UI object: a RectTransform and an Image, and whatever else is named.
	static GameObject UI(string name, GameObject parent, params Type[] components)
	{
		// Listing RectTransform makes the object's transform a RectTransform; the Image comes
		// after the named components, so every UI object can show a sprite or colour in Print.
		return New(name, parent, components.Concat(new[] { typeof(RectTransform), typeof(Image) }).ToArray());
	}

	/// <summary>
	/// Hidden and At return their argument so calls nest, as in Hidden(At(New(...), x, y, z)).
	/// </summary>
	static GameObject Hidden(GameObject obj)
	{
		obj.SetActive(false);
		return obj;
	}

	static GameObject At(GameObject obj, float x, float y, float z)
	{
		obj.transform.position = new Vector3(x, y, z);
		return obj;
	}

	static void MainMenuScene()
	{
		MainMenu menu = New("MainMenu", null).AddComponent<MainMenu>();
		GameObject canvas = New("Canvas", null, typeof(RectTransform));
		menu.exitDialog = Hidden(UI("ExitDialog", canvas));
		menu.removeads = UI("RemoveAds", canvas);
	}

	static void CarSelectionScene()
	{
		New("CarSelection", null, typeof(CarSelection));
		GameObject camera = New("Main Camera", null);
		Hidden(New("Car1", camera));
		Hidden(New("Car2", camera));
		GameObject canvas = New("Canvas", null, typeof(RectTransform));
		foreach (string name in new[] { "Title", "Back", "Select", "Prev", "Next" })
			UI(name, canvas);
		Hidden(UI("Car1Panel", canvas));
		Hidden(UI("Car2Panel", canvas));
	}

	static void LevelSelectionScene()
	{
		New("LevelSelection", null, typeof(LevelSelection));
		GameObject canvas = New("Canvas", null, typeof(RectTransform));
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = UI(i.ToString(), canvas, typeof(Button));
			// Each button starts with its _1 sprite and a Lock child; the tests expect unlocked
			// levels to show _2 and lose the Lock.
			button.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i + "_1");
			UI("Lock", button);
		}
		UI("Image", canvas);
	}

	// Each level's tasks, one per place its objective names, in that order.
	static string[] levelTasks = { "ParkingSpot", "Restaurant ParkingSpot", "RepairShop ParkingSpot", "RefuelStation OfficeBuilding",
		"ShoppingMall ParkingSpot", "Restaurant OfficeBuilding ParkingSpot", "RefuelStation ShoppingMall ParkingSpot",
		"RepairShop OfficeBuilding RepairShop", "ShoppingMall RefuelStation ParkingSpot", "OfficeBuilding RefuelStation RepairShop ParkingSpot" };

	static void GamePlayScene()
	{
		GameObject manager = New("GamePlay", null, typeof(GamePlay), typeof(UIManager), typeof(TimeCounter));
		GamePlay gamePlay = manager.GetComponent<GamePlay>();
		UIManager ui = manager.GetComponent<UIManager>();

		// Program.Car finds the car as "Car" plus CarID, so these names must stay Car1 and Car2.
		GameObject[] cars = { Hidden(New("Car1", null)), Hidden(New("Car2", null)) };
		foreach (GameObject car in cars)
		{
			car.AddComponent<VehicleControl>();
			car.AddComponent<VehicleCollision>().gamePlay = gamePlay;
			car.AddComponent<VehicleIndicator>();
		}
		gamePlay.vehicles = cars.Select(c => c.transform).ToArray();

		GameObject camera = At(New("Main Camera", null, typeof(VehicleCamera)), 0, 3, -6);
		camera.tag = "MainCamera";
		// The views have distinct positions so show reveals which one the camera stands at, such
		// as (0, 10, -2) for View2.
		At(New("View1", null), 0, 3, -6);
		At(New("View2", null), 0, 10, -2);
		At(New("View3", null), 0, 1, 2);

		GameObject canvas = New("Canvas", null, typeof(RectTransform));
		GameObject hud = New("HUD", canvas, typeof(RectTransform));
		// TimeCounter finds "Time" by name in its Start and writes m:ss into this Text.
		New("Speed", hud, typeof(RectTransform), typeof(Text));
		New("Time", hud, typeof(RectTransform), typeof(Text));
		ui.lives = new[] { UI("Life1", hud), UI("Life2", hud), UI("Life3", hud) };
		ui.backViewMirrors = new[] { Hidden(UI("Mirror1", hud)), Hidden(UI("Mirror2", hud)) };

		// Canvas children 1 to 6, shown once the objective is accepted; each Arrow is a tutorial pointer.
		GameObject[] controls = new[] { "Race", "Brake", "Clutch", "Gear", "Camera", "Indicators" }.Select(name => Hidden(UI(name, canvas))).ToArray();
		GameObject gear = controls[3], indicators = controls[5];
		// Brake gets no Arrow; the two indicator buttons are made here inside Indicators.
		foreach (GameObject control in new[] { controls[0], controls[2], gear, controls[4], UI("IndicatorL", indicators), UI("IndicatorR", indicators) })
			Hidden(UI("Arrow", control));
		// "OnGearPressed n" finds its button by the name n; while Gear is inactive, Find gives
		// null for it.
		for (int i = 1; i <= 7; i++)
			UI(i.ToString(), gear, typeof(Button));
		for (int i = 1; i <= 7; i++)
			UI("Gear" + i, gear).GetComponent<Image>().color = new Color(0, 0, 0, 0);
		GameObject lights = UI("IndicatorLights", indicators);
		Hidden(UI("LeftLight", lights));
		Hidden(UI("RightLight", lights));

		foreach (string name in new[] { "ObjectiveDialog", "HintDialog" })
		{
			GameObject dialog = UI(name, canvas);
			New("Text", dialog, typeof(RectTransform), typeof(Text));
			UI("OK", dialog, typeof(Button));
		}
		// Both finds must come before HintDialog is hidden, because Find returns only active
		// objects.
		ui.objectiveDialog = GameObject.Find("ObjectiveDialog");
		ui.hintDialog = Hidden(GameObject.Find("HintDialog"));
		ui.pauseDialog = Hidden(UI("PauseDialog", canvas));

		New("TaskArrow", null, typeof(Arrow));

		GameObject levels = New("Levels", null);
		for (int i = 0; i < levelTasks.Length; i++)
		{
			GameObject level = Hidden(New("Level" + (i + 1), levels));
			string[] tasks = levelTasks[i].Split(' ');
			for (int j = 0; j < tasks.Length; j++)
			{
				// Task j stands at x = 100 * (j + 1), so Level2's Restaurant is at (100, 0, 100)
				// and its ParkingSpot at (200, 0, 100).
				GameObject task = Hidden(At(New(tasks[j], level), 100 * (j + 1), 0, 100));
				task.tag = "Task";
				// Tasks start hidden, and Find returns only active objects, so "trigger
				// CheckPoint" reaches the checkpoint of whichever task is shown.
				New("CheckPoint", task, typeof(Collider));
			}
		}

		GameObject junction = New("Junction", null);
		string[] sides = { "1st", "2nd", "3rd", "4th" };
		for (int i = 0; i < sides.Length; i++)
			New(sides[i], junction, typeof(Collider)).tag = (i + 1).ToString();

		New("TrafficCar", New("Traffic", null), typeof(Collider)).tag = "Traffic";
		New("Road", null).tag = "Road";
		New("SideWalk", null).tag = "SideWalk";
		// Wall keeps the default tag; the tests count hits on it but not on Road or SideWalk.
		New("Wall", null);
	}

	static void GameOverScene()
	{
		GameOver gameOver = New("GameOver", null).AddComponent<GameOver>();
		GameObject canvas = New("Canvas", null, typeof(RectTransform));
		UI("Tag", canvas);
		// Home and Next get distinct positions so show tells which slot a button holds; on the
		// last level the tests expect Home at (100, 0, 0).
		At(UI("Home", canvas), -100, 0, 0);
		At(UI("Next", canvas), 100, 0, 0);
		gameOver.restart2 = At(UI("Restart", canvas), 0, 0, 0);
		gameOver.removeads = UI("RemoveAds", canvas);
		gameOver.rateUsDialog = Hidden(UI("RateUsDialog", canvas));
		gameOver.vehicles = new[] { Hidden(New("Car1", null)), Hidden(New("Car2", null)) };
	}
}
