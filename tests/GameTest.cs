// The shared helper: a new game as the player starts it, driven by the player's command lines.
using System;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Game state lives in static fields shared by every test, so the assembly attribute above runs the
/// tests one at a time and each test begins with Start.
/// </summary>
public class GameTest {
	protected Game game;
	protected string data;

	// scene_welcome with a new data folder, the game's statics as at launch
	protected void Start(string scene = "scene_welcome"){
		// A new folder for each Start keeps saves from an earlier test out of this one.
		data = Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));
		StaticValue.goldNumber = 10;
		StaticValue.codeNumber = 20;
		WelcomeManage.dialogState = 0;
		WelcomeManage.isVoiceOpen = true;
		LevelDetail.saveState = 0;
		CheckMsgBack.payNumber = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		game = new Game(data, scene);
	}

	// the player started again on the same data folder
	protected void Restart(){
		// -1 is set so that a value left over from before the restart cannot pass for one read
		// back from the data folder.
		StaticValue.goldNumber = StaticValue.codeNumber = -1;
		game = new Game(data, "scene_welcome");
	}

	protected void Run(params string[] lines){
		foreach(string line in lines){
			game.Run(line);
		}
	}

	protected static GameObject Find(string path){
		return GameObject.Find(path);
	}

	protected static string Text(string path){
		return Find(path).GetComponent<UILabel>().text;
	}

	protected static GameObject[] All(string name){
		return Engine.objects.Where(go => go.name == name).ToArray();
	}

	// one value from the game's database, null where there is no row
	protected static string Query(string sql){
		DateBase db = UseMethod.GetDateBase(DateBaseManage.dataBaseName);
		SqliteDataReader reader = db.ExecuteQuery(sql);
		// Only the first column of the first row is read.
		string value = reader.Read() ? reader.GetString(0) : null;
		db.CloseSqlConnection();
		return value;
	}

	// level list of carzzzz_hc with levels 0..2 open
	protected void OpenLevelList(){
		DateBaseManage.UpdateDataBase("carzzzz_hc", 1, 0);
		DateBaseManage.UpdateDataBase("carzzzz_hc", 2, 0);
		Run("tap Btn_level", "tap ClassLevel_0", "tap carzzzz_hc");
	}

	// the slot of each piece in GameManage's grid of four columns
	protected static bool InPlace(int piece, int slot){
		Vector3 p = Find("pic_" + piece).transform.position;
		// Slot 5 is column 1, row 1: x = -0.583 + 0.3945 = -0.1885 and y = 1.16015 - 0.46565 =
		// 0.6945, each within 0.01.
		return Math.Abs(p.x - (-0.583f + 0.3945f * (slot % 4))) < 0.01f && Math.Abs(p.y - (1.16015f - 0.46565f * (slot / 4))) < 0.01f;
	}

	// solves the puzzle by taps, each piece swapped into its slot
	protected void Solve(){
		// Slots are filled in order. Each swap puts piece "slot" into its slot and moves only a
		// piece that is not yet placed, so earlier slots stay done. First throws if no piece sits
		// at a slot.
		for(int slot = 0; slot < 24; slot++){
			int there = Enumerable.Range(0, 24).First(piece => InPlace(piece, slot));
			if(there != slot){
				Run("tap pic_" + slot, "tap pic_" + there);
			}
		}
	}

	protected static bool Shuffled(){
		return Enumerable.Range(0, 24).Any(piece => !InPlace(piece, piece));
	}
}
