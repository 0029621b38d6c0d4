// The rules that the jobs rest on, each once.
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

	[Fact]
	public void OpeningALevelNeverLowersItsStars(){
		Start();
		// Level 1 is given 3 stars first. Opening it again with 0 and then 2 must leave 3, while
		// level 10, which has no row, gets a new row with 0.
		DateBaseManage.UpdateDataBase("carzzzz_hc", 1, 3);
		DateBaseManage.UpdateDataBaseOpenLev("carzzzz_hc", "carzzzz_hc_1", 0);
		DateBaseManage.UpdateDataBaseOpenLev("carzzzz_hc", "carzzzz_hc_1", 2);
		Assert.Equal("3", Query("SELECT code FROM carzzzz_hc WHERE id='1'"));
		DateBaseManage.UpdateDataBaseOpenLev("carzzzz_hc", "carzzzz_hc_10", 0);
		Assert.Equal("0", Query("SELECT code FROM carzzzz_hc WHERE id='10'"));
	}

	[Fact]
	public void AdBannerShowsFromLevelFourUnlessRemoved(){
		// Level 3 is expected without the banner and level 4 with it.
		foreach(string level in new[]{ "carzzzz_hc_3", "carzzzz_hc_4" }){
			Start();
			PlayerPrefs.SetString("lastLevel", level);
			Run("tap Btn_continue");
			Assert.Equal(level == "carzzzz_hc_4", AdTopUpManage.isAdShown);
		}
		Start();
		PlayerPrefs.SetString("lastLevel", "carzzzz_hc_4");
		// Here the 1000 codes pay for the ad removal, so level 4 then shows no banner.
		StaticValue.codeNumber = 1000;//a purchase
		Run("tap Btn_set", "tap Btn_deleAd", "tap Btn_continue");
		Assert.Equal("carzzzz_hc_4", GameManage.levelName);
		Assert.False(AdTopUpManage.isAdShown);
	}

	[Fact]
	public void ThemeOfOpenStyleOneTakesCodesOnly(){
		Start();
		// Query runs this UPDATE through ExecuteQuery and returns null because no row is read; the
		// change puts carzzzz_mt under open style 1.
		Query("UPDATE levelInfo SET openStyle='1' WHERE name='carzzzz_mt'");
		StaticValue.goldNumber = 1000;
		Run("tap Btn_level", "tap ClassLevel_0", "tap carzzzz_mt");
		Assert.Equal(Words.code, Text("Title/Label"));
		Run("tap Btn_open/Button");
		Assert.NotNull(Find("OpenLevelDialog(Clone)"));
		StaticValue.codeNumber = 1000;
		Run("tap Btn_open/Button");
		Assert.Null(Find("OpenLevelDialog(Clone)"));
		// The 1000 gold stay untouched while the opening takes all 1000 codes.
		Assert.Equal(1000, StaticValue.goldNumber);
		Assert.Equal(0, StaticValue.codeNumber);
	}

	// a touch from one point to another, ended on the third frame
	void Swipe(float fromX, float toX){
		Input.mousePosition = new Vector3(fromX, 640, 0);
		Input.mouseHeld[0] = Input.mouseDown[0] = true;
		game.Frame();
		Input.mousePosition = new Vector3(toX, 640, 0);
		game.Frame();
		Input.mouseHeld[0] = false;
		Input.mouseUp[0] = true;
		game.Frame();
		// The wait lets a turn started by the swipe finish before the caller's asserts.
		Run("wait 1");
	}

	[Fact]
	public void OnThePhoneASwipeTurnsAndALongPressOffersSaving(){
		Start();
		// The platform is set after Start, since Start resets it to LinuxPlayer.
		Application.platform = RuntimePlatform.Android;
		OpenLevelList();
		Run("tap Btn_view");
		// Swipes of +200, -20 and -200 pixels: only the last, a long swipe to the left, brings up
		// view_2; the short one is too small to turn.
		Swipe(200, 400);
		Assert.Null(Find("view_2"));
		Swipe(400, 380);
		Assert.Null(Find("view_2"));
		Swipe(400, 200);
		Assert.NotNull(Find("view_2"));
		// Half a second of holding offers no save button, but one second does.
		Run("hold ViewImg 0.5");
		Assert.Null(Find("Btn_saveH(Clone)"));
		Run("hold ViewImg 1");
		Assert.NotNull(Find("Btn_saveH(Clone)"));
	}

	// one touch at a point in the given phase, for this frame
	static void TouchAt(TouchPhase phase, float x, float y){
		Input.touches = new Touch[]{ new Touch { position = new Vector2(x, y), phase = phase } };
	}

	static int MoveDirection(TouchPhase phase, float x){
		TouchAt(phase, x, 100);
		return UseMethod.TouchMoveDirection();
	}

	[Fact]
	public void ASwipeIsReadOnceAndFromWhereTheLastOneWasRead(){
		// No game is needed, since TouchMoveDirection reads only Input.touches. The first two
		// Moved calls are not asserted, and a Stationary touch gives 0.
		MoveDirection(TouchPhase.Began, 100);
		MoveDirection(TouchPhase.Moved, 200);
		MoveDirection(TouchPhase.Moved, 200);
		Assert.Equal(1, MoveDirection(TouchPhase.Moved, 200));
		Assert.Equal(0, MoveDirection(TouchPhase.Stationary, 200));
		MoveDirection(TouchPhase.Moved, 120);
		MoveDirection(TouchPhase.Moved, 120);
		// 120 is right of the began point 100 but left of 200, where the last swipe was read, so
		// the -1 shows the direction is measured from that last read point.
		Assert.Equal(-1, MoveDirection(TouchPhase.Moved, 120));
	}

	[Fact]
	public void ADragOverTheFingerButtonIsNoClick(){
		Start();
		GameObject finger = new GameObject("FingerR");
		finger.AddComponent<BoxCollider>();
		Input.mousePosition = new Vector3(360, 640, 0);
		Input.mouseDown[0] = true;
		// A press at 360,640 counts as being on FingerR.
		Assert.True(UseMethod.IsDownBtn(finger));
		Input.mouseDown[0] = false;
		Input.mouseUp[0] = true;
		Input.mousePosition = new Vector3(460, 640, 0);
		// A mouse release 100 pixels away gives 1, as does a touch ended there; a touch ended at
		// the press point gives 2.
		Assert.Equal(1, UseMethod.IsUpBtn(finger));
		TouchAt(TouchPhase.Ended, 460, 640);
		Assert.Equal(1, UseMethod.IsUpBtn(finger));
		TouchAt(TouchPhase.Ended, 360, 640);
		Assert.Equal(2, UseMethod.IsUpBtn(finger));
	}
}
