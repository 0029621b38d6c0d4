// One test for each job of the game, driven as a player drives it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Start, which makes a new temporary data folder and resets the game's
/// statics. It then drives the game with command lines such as tap, key, wait, mouse, hold and
/// click, and checks scene objects, statics, player prefs and database rows.
/// </summary>
public class JobTests : GameTest {

	[Fact]
	public void WelcomeMusicTurnsOffAndOnAndEscapeQuits(){
		Start();
		// GetComponents collects every AudioSource on Music, so the asserts hold whichever of them
		// is playing.
		AudioSource[] music = Find("Music").GetComponents<AudioSource>();
		Assert.Contains(music, a => a.isPlaying);
		Run("tap Btn_music");
		// Frame 1 of the button's animated sprite goes with the music off and frame 0 with it on;
		// the asserts check that the sprite and the sources change together.
		Assert.Equal(1, Find("Btn_music").GetComponent<tk2dAnimatedSprite>().frame);
		Assert.DoesNotContain(music, a => a.isPlaying);
		Run("tap Btn_music");
		Assert.Equal(0, Find("Btn_music").GetComponent<tk2dAnimatedSprite>().frame);
		Assert.Contains(music, a => a.isPlaying);
		// In the stub engine Application.Quit only sets Engine.quit, so that flag is what shows
		// that escape quit from the welcome scene.
		Run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SettingsRemoveTheAdsForCodesOrOpenTheTopUp(){
		Start();
		// With the 20 codes that Start gives, removing the ads can't be paid, so the settings
		// dialog gives way to the top-up dialog.
		Run("tap Btn_set", "tap Btn_deleAd");
		Assert.NotNull(Find("TopUpDialog"));
		Assert.Null(Find("DialogSet"));
		Run("key escape");
		Assert.Null(Find("TopUpDialog"));

		// Removing the ads takes all 1000 codes, so 1000 - 1000 = 0 is expected in StaticValue and
		// in userInfo.code, along with isAdDeled set to 1 in the prefs.
		StaticValue.codeNumber = 1000;//a purchase
		Run("tap Btn_set", "tap Btn_deleAd");
		Assert.Null(Find("DialogSet"));
		Assert.Equal(0, StaticValue.codeNumber);
		Assert.Equal(1, PlayerPrefs.GetInt("isAdDeled"));
		Assert.Equal("0", Query("SELECT code FROM userInfo"));
	}

	[Fact]
	public void TopUpAndPayChangeNothingWithoutPayment(){
		Start();
		// Btn_getZFB closes the top-up dialog and opens PayNumber at the count of 1 that Start
		// sets in CheckMsgBack.payNumber; two AddNum taps raise it to 3.
		Run("tap Btn_set", "tap Btn_deleAd", "tap Btn_getZFB/Button", "tap AddNum/Button", "tap AddNum/Button");
		Assert.Null(Find("TopUpDialog"));
		Assert.Equal("3", Text("PayNumber/Number/Label"));
		Assert.Equal("3元=3200积分", Text("PayNumber/Title/Label"));
		// Three DeleNum taps from 3 end at 1, not 0 (3, 2, 1, 1), so the count has a floor of 1.
		Run("tap DeleNum/Button", "tap DeleNum/Button", "tap DeleNum/Button");
		Assert.Equal("1元=1000积分", Text("PayNumber/Title/Label"));
		// Twenty AddNum taps starting from 1 would reach 21, but the label shows 20, so the count
		// is capped at 20.
		for(int i = 0; i < 20; i++){
			Run("tap AddNum/Button");
		}
		Assert.Equal("20", Text("PayNumber/Number/Label"));
		// The stub's CustomerPay only logs, so the dialog closes while the codes stay at 20.
		Run("tap BuySure/Button");
		Assert.Null(Find("PayNumber"));
		Assert.Equal(20, StaticValue.codeNumber);

		// The stub's OpenAdWall sets WelcomeManage.isCheckAdCode to true, so the false asserted
		// here shows the flag was cleared again. The stub's GetCode grants nothing, so the codes
		// stay at 20.
		Run("tap Btn_set", "tap Btn_deleAd", "tap Btn_getFree/Button");
		Assert.Null(Find("TopUpDialog"));
		Assert.False(WelcomeManage.isCheckAdCode);
		Assert.Equal(20, StaticValue.codeNumber);
	}

	[Fact]
	public void ContinueStartsTheFirstLevelThenTheLastOneLeft(){
		Start();
		// With no lastLevel pref in a new data folder, Continue starts carzzzz_hc_0.
		Run("tap Btn_continue");
		Assert.Equal("scene_game", Engine.sceneName);
		Assert.Equal("carzzzz_hc_0", GameManage.levelName);
		// From the game, escape goes back to the level list and a second escape goes to the screen
		// with the chapter buttons; scenery_zr_0 is then started from its own list.
		Run("key escape", "key escape", "tap ClassLevel_1", "tap scenery_zr", "tap scenery_zr_0");
		Assert.Equal("scenery_zr_0", GameManage.levelName);
		Run("key escape");
		Assert.Equal("scene_level2", Engine.sceneName);
		// Continue now resumes scenery_zr_0, the level started last, instead of the first level.
		Run("key escape", "key escape", "tap Btn_continue");
		Assert.Equal("scene_game", Engine.sceneName);
		Assert.Equal("scenery_zr_0", GameManage.levelName);
	}

	[Fact]
	public void ChaptersShowThemesAndLockedThemesOpenForGold(){
		Start();
		// Themes of other chapters are kept in the scene and hidden through their renderer, so the
		// asserts read renderer.enabled rather than whether the object exists.
		Run("tap Btn_level", "tap ClassLevel_6");
		Assert.True(Find("girlzzz_yq").renderer.enabled);
		Assert.False(Find("carzzzz_hc").renderer.enabled);
		// girlzzz_yq is locked and asks for gold, as its Words.goldCode title shows; with the
		// starting 10 gold, the open tap leaves the dialog up.
		Run("tap girlzzz_yq");
		Assert.Equal(Words.goldCode, Text("Title/Label"));
		Run("tap Btn_open/Button");
		Assert.NotNull(Find("OpenLevelDialog(Clone)"));
		// 1000 gold pays the opening exactly, leaving 0. The theme's isOpen flag and a level 0 row
		// with 0 stars are written.
		StaticValue.goldNumber = 1000;
		Run("tap Btn_open/Button");
		Assert.Null(Find("OpenLevelDialog(Clone)"));
		Assert.Equal(0, StaticValue.goldNumber);
		Assert.Equal("1", Query("SELECT isOpen FROM levelInfo WHERE name='girlzzz_yq'"));
		Assert.Equal("0", Query("SELECT code FROM girlzzz_yq WHERE id='0'"));
		Run("tap girlzzz_qx");
		Assert.Equal("scene_level2", Engine.sceneName);
		Assert.Equal("girlzzz_qx", LevelDetail.levelName);

		// Restart sets both statics to -1, so the 0 gold read back afterwards can only come from
		// the data folder.
		Restart();
		Assert.Equal(0, StaticValue.goldNumber);
		Run("tap Btn_level", "tap ClassLevel_6");
		Assert.False(All("Lock_level3(Clone)")[11].renderer.enabled);//girlzzz_yq, the twelfth theme
	}

	[Fact]
	public void LevelListOpensTheNextLockedLevelForGold(){
		Start();
		// In a new game only level 0 of carzzzz_hc is open, so the first lock is hidden and the
		// second is shown.
		Run("tap Btn_level", "tap ClassLevel_0", "tap carzzzz_hc");
		GameObject[] locks = All("Lock_level3(Clone)");
		Assert.False(locks[0].renderer.enabled);
		Assert.True(locks[1].renderer.enabled);
		StaticValue.goldNumber = 20;
		// Level 2 is not the next locked level, so its dialog shows Words.openCondition, and
		// Btn_open keeps both the dialog and the 20 gold.
		Run("tap carzzzz_hc_2");
		Assert.Equal(Words.openCondition, Text("Title/Label"));
		Run("tap Btn_open/Button");
		Assert.NotNull(Find("OpenLevelDialog(Clone)"));
		Assert.Equal(20, StaticValue.goldNumber);
		// Level 1 is the next locked level and costs all 20 gold: 20 - 20 = 0 is written to
		// userInfo.gold, and its row is added with 0 stars.
		Run("tap Btn_cancel/Button", "tap carzzzz_hc_1", "tap Btn_open/Button");
		Assert.Equal(0, StaticValue.goldNumber);
		Assert.False(locks[1].renderer.enabled);
		Assert.Equal("0", Query("SELECT code FROM carzzzz_hc WHERE id='1'"));
		Assert.Equal("0", Query("SELECT gold FROM userInfo"));
		Run("tap carzzzz_hc_1");
		Assert.Equal("scene_game", Engine.sceneName);
		Assert.Equal("carzzzz_hc_1", GameManage.levelName);
	}

	[Fact]
	public void PictureViewTurnsWithinTheOpenLevels(){
		Start();
		// OpenLevelList opens levels 0 to 2, so the view has three pictures to turn through.
		OpenLevelList();
		Run("tap Btn_view");
		Assert.NotNull(Find("view_1"));
		Assert.Null(Find("view_2"));
		Assert.NotNull(Find("Tost(Clone)"));
		// Each 'wait 1' lets a turn finish before the view objects are checked; the asserts expect
		// the turns never to go past the open levels at either end.
		Run("mouse 1", "wait 1");
		Assert.Null(Find("view_2"));
		Run("mouse 2", "wait 1", "mouse 2", "wait 1");
		Assert.Null(Find("view_0"));
		Run("mouse 2", "wait 1");
		Assert.NotNull(Find("view_1"));
		Run("mouse 1", "wait 1");
		Assert.NotNull(Find("view_0"));

		// The second opening of the view expects view_0 and no Tost(Clone), unlike the first
		// opening, which showed the toast.
		Run("tap ViewImg", "key escape", "tap Btn_view");
		Assert.NotNull(Find("view_0"));
		Assert.Null(Find("Tost(Clone)"));
		Run("mouse 2", "key escape", "tap Btn_view", "wait 1");//escape while it turns
		Assert.NotNull(Find("view_1"));
		Assert.Null(Find("view_2"));
	}

	[Fact]
	public void LongPressSavesThePicture(){
		Start();
		// Holding ViewImg for 1 second brings up Btn_saveH(Clone).
		Run("tap Btn_level", "tap ClassLevel_0", "tap carzzzz_hc", "tap Btn_view", "hold ViewImg 1");
		// The time is set one second back so that the write time of the new file, even if rounded
		// down, still passes the filter; Single fails if no PNG or more than one PNG in
		// /mnt/sdcard/MLimage is this new.
		System.DateTime before = System.DateTime.Now.AddSeconds(-1);
		Run("tap Btn_saveH(Clone)", "wait 0.1");
		byte[] png = File.ReadAllBytes(Directory.GetFiles("/mnt/sdcard/MLimage").Single(f => File.GetLastWriteTime(f) >= before));
		Assert.Equal(new byte[]{ 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 1, 248, 0, 0, 3, 128 }, png.Take(24));
		Assert.Null(Find("Btn_saveH(Clone)"));
		Assert.NotNull(Find("SavedTost(Clone)"));
		// SavedTost is expected to be gone within 2.1 seconds after the save.
		Run("wait 2.1");
		Assert.Null(Find("SavedTost(Clone)"));
	}

	[Fact]
	public void SolvingThePuzzleGivesStarsGoldAndTheNextLevel(){
		Start();
		Run("tap Btn_continue");
		// All 24 pieces exist and at least one is off its slot, so Solve has swaps to make.
		Assert.Equal(24, Enumerable.Range(0, 24).Count(i => Find("pic_" + i) != null));
		Assert.True(Shuffled());
		int slot = Enumerable.Range(0, 24).First(i => !InPlace(i, i));
		// Tapping the same piece twice swaps nothing and must not complete the puzzle.
		Run("tap pic_" + slot, "tap pic_" + slot);
		Assert.Null(Find("CompleteDialog(Clone)"));
		Solve();
		Assert.NotNull(Find("CompleteDialog(Clone)"));
		Assert.Equal(Words.pass3, Text("CompleteDialog(Clone)/Title/Label"));
		// A quick solve gives 3 stars and raises the gold from 10 to 40, a gain of 30. Level 0 is
		// stored with 3 stars, and level 1 is opened with 0.
		Assert.Equal(3, StarAni.number);
		Assert.Equal(40, StaticValue.goldNumber);
		Assert.Equal("3", Query("SELECT code FROM carzzzz_hc WHERE id='0'"));
		Assert.Equal("0", Query("SELECT code FROM carzzzz_hc WHERE id='1'"));
		Assert.Equal("40", Query("SELECT gold FROM userInfo"));
		// CD_star_3 is lit only after the star animation, which the 4-second wait covers.
		Run("wait 4");
		Assert.True(Find("CD_star_3").renderer.enabled);
	}

	[Fact]
	public void CompleteDialogReplaysOrGoesOnAndEscapes(){
		Start();
		Run("tap Btn_continue");
		Solve();
		Run("tap Btn_replay/Button");
		Assert.Null(Find("CompleteDialog(Clone)"));
		Assert.Equal("carzzzz_hc_0", GameManage.levelName);
		Assert.True(Shuffled());
		Solve();
		int gold = StaticValue.goldNumber;
		// After a starred pass, going on to the next level costs nothing.
		Run("tap Btn_nextLevel/Button");
		Assert.Equal("carzzzz_hc_1", GameManage.levelName);
		Assert.Equal(gold, StaticValue.goldNumber);

		Run("wait 270");//a slow pass: no star, and no next level
		Solve();
		// With no star, the pass adds 1 gold and level 2 is not opened, so the button shows its
		// price, Words.nextLevel10, with a gold icon.
		Assert.Equal(Words.passNo, Text("CompleteDialog(Clone)/Title/Label"));
		Assert.Equal(Words.nextLevel10, Text("Btn_nextLevel/Button/Label"));
		Assert.True(Find("Btn_nextLevel/Button/GoldScore").renderer.enabled);
		Assert.Null(Query("SELECT code FROM carzzzz_hc WHERE id='2'"));
		Assert.Equal(gold + 1, StaticValue.goldNumber);
		Run("tap Btn_nextLevel/Button");
		Assert.Equal("carzzzz_hc_2", GameManage.levelName);
		// Going on pays 20 gold: gold + 1 - 20 = gold - 19.
		Assert.Equal(gold - 19, StaticValue.goldNumber);

		Run("wait 250");
		Solve();
		StaticValue.goldNumber = 0;
		// With 0 gold and 100 codes, going on is paid with all 100 codes instead.
		StaticValue.codeNumber = 100;
		Run("tap Btn_nextLevel/Button");
		Assert.Equal("carzzzz_hc_3", GameManage.levelName);
		Assert.Equal(0, StaticValue.codeNumber);

		Run("wait 240");
		Solve();
		// With nothing left to pay, going on opens TopUpDialog and the game stays on carzzzz_hc_3;
		// two escapes close the dialog and return to the level list, and lastLevel is still
		// carzzzz_hc_3.
		Run("tap Btn_nextLevel/Button");
		Assert.NotNull(Find("TopUpDialog"));
		Assert.Equal("carzzzz_hc_3", GameManage.levelName);
		Run("key escape", "key escape");
		Assert.Equal("scene_level2", Engine.sceneName);
		Assert.Equal("carzzzz_hc_3", PlayerPrefs.GetString("lastLevel"));
	}

	[Fact]
	public void GoldCodeShowsGoldAndCodes(){
		Start();
		StaticValue.goldNumber = 123;
		StaticValue.codeNumber = 45;
		// A short wait lets GoldT and CodeT pick up the statics that were set directly.
		Run("wait 0.1");
		Assert.Equal("123", Text("GoldT"));
		Assert.Equal("45", Text("CodeT"));
	}

	[Fact]
	public void LeveBornButtonsChangeCameraSizeAndSpacing(){
		Start("scene_leveborn");
		GameObject[] thumbs = All("Lev01(Clone)");
		Assert.Equal(15, thumbs.Length);
		// The first three thumbnails sit 0.5 apart, at x -0.5, 0 and 0.5, and the fifteenth shows
		// frame 14, its own index.
		Assert.Equal(new[]{ -0.5f, 0, 0.5f }, thumbs.Take(3).Select(t => t.transform.position.x));
		Assert.Equal(14, thumbs[14].GetComponent<tk2dAnimatedSprite>().frame);
		// The click at 80,30 is expected to set the camera size to 1.255, and the one at 80,130 to
		// rebuild the 15 thumbnails with a spacing of 0.499.
		Run("click 80 30");
		Assert.Equal(1.255f, Camera.main.orthographicSize, 3);
		Run("click 80 130");
		thumbs = All("Lev01(Clone)");
		Assert.Equal(15, thumbs.Length);
		Assert.Equal(-0.499f, thumbs[0].transform.position.x, 3);
		Assert.Contains("pictureDisX499", GUI.buttons);
	}

	[Fact]
	public void UseMethodHelpers(){
		// DBDateHandle wraps the value in single quotes and doubles each quote inside it.
		Assert.Equal("'it''s'", UseMethod.DBDateHandle("it's"));
		// ReturnPage rounds up: 10 items at 3 a page need 4 pages, and 9 items need 3.
		Assert.Equal(4, UseMethod.ReturnPage(10, 3));
		Assert.Equal(3, UseMethod.ReturnPage(9, 3));
		tk2dAnimatedSprite[] digits = Enumerable.Range(0, 3).Select(i => new GameObject("digit").AddComponent<tk2dAnimatedSprite>()).ToArray();
		// The digits of 572 go in from the last one: frames 2, 7, 5.
		UseMethod.AppearAnimNumber(digits, 3, 572);
		Assert.Equal(new[]{ 2, 7, 5 }, digits.Select(d => d.frame));
		Assert.Matches("^[0-9a-f]{32}$", UseMethod.NewUserGUID());
		Assert.Equal("拼图", UseMethod.EncodingUTF8("拼图"));
	}
}
