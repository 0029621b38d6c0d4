/*
 * Runs the level-detail screen for the level group named by the static levelName. Start loads the
 * prefabs, and InitLevel builds twelve Level entries whose scores come from the SQLite table.
 * Update then polls, in order, the back key, the one-time tip, level clicks, the viewer's swipe
 * rotation and the save-image flow. Clicking an unlocked level passes its name to GameManage and
 * loads the game scene; a locked one opens a purchase dialog whose buttons message the Main Camera
 * object with the DOL and DTopUp method names. The viewer lays twelve images on four faces of a
 * box parented to ViewImg and turns it 90 degrees per swipe. The static saveState is shared with
 * SaveImage, whose button moves it from 1 to 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

public class LevelDetail : MonoBehaviour
{
    public GameObject pre_openLevelDialog;
    public GameObject pre_topUpDialog;
    public GameObject pre_payNumberDialog;
    public GameObject pre_saveH;
    public GameObject pre_saveS;
    public GameObject pre_saveLoad;
    public GameObject pre_savedTost;
    public GameObject pre_Tost;

    private GameObject openLevelDialog;
    private GameObject topUpDialog;
    private GameObject payNumberDialog;
    private GameObject saveBtn;
    private GameObject saveLoad;
    private GameObject savedTost;
    private GameObject tost;
    /// <summary>
    /// Twelve entries, where the index equals the level position; a score of -1 means locked, and 0
    /// or more means unlocked.
    /// </summary>
    List<Level> listLevel;
    private GameObject pre_image;
    private GameObject pre_star;
    private GameObject pre_lock;
    private int moveDir = 0;
    DateBase db;

    /// <summary>
    /// Set before this scene opens; characters 0-6 give the class and characters 8-9 give the
    /// theme, which InitViewImage and GetImagePath depend on.
    /// </summary>
    public static string levelName = null;
    /// <summary>
    /// Index of the locked level whose unlock dialog is open, read later by DOLOpen.
    /// </summary>
    private int clickId = 0;

    private GameObject preViewImage;
    private GameObject viewImg1;
    private GameObject viewImg2;
    private GameObject viewImg3;
    private GameObject viewImg4;
    private GameObject viewImg;
    /// <summary>
    /// Viewer images, one per level; image i sits on box face i % 4.
    /// </summary>
    private GameObject[] viewImage;
    private bool isViewImg = false;
    /// <summary>
    /// Save flow: 0 idle, 1 save button shown, 2 write requested, 3 written, 4 cancelled by a
    /// swipe; SaveImage moves it from 1 to 2.
    /// </summary>
    public static int saveState = 0;
    /// <summary>
    /// Index of the image facing the viewer, kept within 0..maxViewId.
    /// </summary>
    private int nowImgId = 0;
    /// <summary>
    /// Last viewable index, one less than the number of unlocked levels.
    /// </summary>
    private int maxViewId = 0;
    /// <summary>
    /// 0 waits for a swipe, -1 turns to the next image, 1 turns to the previous one.
    /// </summary>
    private int rotateState = 0;
    private int whichViewIsFront = 0;
    private float rotateSpeed = 2.5f;
    /// <summary>
    /// Fraction of the current 90-degree turn that is done; it is pushed above 1 on the turn's last
    /// frame.
    /// </summary>
    private float timeRotate = 0;
    private byte[] byt;
    private Texture2D texture2d;
    private Texture2D NewTexture2d;
    private string path = "/mnt/sdcard/MLimage";

    void Start()
    {
        listLevel = new List<Level>();
        viewImage = new GameObject[12];
        Debug.Log("--------------------------path");
        Debug.Log("PreAniLevel/Level3/" + levelName);
        // Level prefab for this group; each of the twelve entries gets its own instance.
        pre_image = (GameObject)Resources.Load("PreAniLevel/Level3/"+levelName);
        pre_star = (GameObject)Resources.Load("PreAniLevel/star");
        pre_lock = (GameObject)Resources.Load("PreAniLevel/Lock_level3");
        viewImg = GameObject.Find("ViewImg");

        InitLevel();
        AdTopUpManage.HideAdView();

    }
    void Update()
    {

        EscapeBtn();
        Tost();
        ManageClick();
        Slide();
        SaveImage();
        if (WelcomeManage.isCheckAdCode == true)
        {
            AdTopUpManage.GetCode();
            WelcomeManage.isCheckAdCode = false;
        }

    }

    void InitLevel()
    {
        // One connection serves all twelve reads and is closed after the loop.
        db = UseMethod.GetDateBase(DateBaseManage.dataBaseName);
       
        for (int i = 0; i < 12; i++)
        {
            Level newLevel = new Level();
            
            GameObject img = (GameObject)Instantiate(pre_image);
            // The game scene receives this name, levelName_i, through GameManage.levelName.
            img.name = levelName + "_" + i;
            newLevel.SetImage(img);
            newLevel.SetLocation(i);
            newLevel.SetImageStar((GameObject)Instantiate(pre_star));
            newLevel.SetImageStar2((GameObject)Instantiate(pre_star));
            newLevel.SetImageStar3((GameObject)Instantiate(pre_star));
            newLevel.SetImageLock((GameObject)Instantiate(pre_lock));

            // A missing row reads as -1, so a level with no record starts locked.
            newLevel.SetScore(ReadDateBase(levelName, i.ToString(), db));
            newLevel.InitLevel();          
            listLevel.Add(newLevel);
        }
        db.CloseSqlConnection();
    }

    void ManageClick()
    {
        // Clicks are ignored while the viewer or any dialog is up, so one click cannot open a
        // second dialog.
        if (isViewImg || WelcomeManage.dialogState != 0 || openLevelDialog != null)
        {
            return;
        }
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].GetIsClick())
            {
                if (listLevel[i].GetScore() > (-1))
                {
                    GameManage.levelName = listLevel[i].GetImage().name;
                    Application.LoadLevel("scene_game");
                }
                else
                {
                    openLevelDialog = (GameObject)Instantiate(pre_openLevelDialog);
                    openLevelDialog.transform.FindChild("Btn_cancel").FindChild("Button").GetComponent<UIButtonMessage>().target = GameObject.Find("Main Camera");
                    openLevelDialog.transform.FindChild("Btn_GetGold").FindChild("Button").GetComponent<UIButtonMessage>().target = GameObject.Find("Main Camera");
                    // Unlocking is wired only for the first level or when the level before it is
                    // unlocked; otherwise the open button gets no target and the title shows the
                    // condition text.
                    if (i == 0 || listLevel[i - 1].GetScore() > (-1))
                    {
                        openLevelDialog.transform.FindChild("Btn_open").FindChild("Button").GetComponent<UIButtonMessage>().target = GameObject.Find("Main Camera");
                    }
                    else
                    {
                        openLevelDialog.transform.FindChild("Title").FindChild("Label").GetComponent<UILabel>().text = Words.openCondition;
                    }
                    openLevelDialog.transform.position = new Vector3(0, 0, -1);
                    clickId = i;
                }

            }
        }
    }
    void DOLCancel()
    {
        Destroy(openLevelDialog);
    }
    void DOLOpen()
    {
        Debug.Log(StaticValue.goldNumber + "  " + StaticValue.openLevelUse);
        // Gold is spent first, and 100 code points pay only when gold is short. Example: with gold
        // 50, openLevelUse 100 and code 120, gold stays 50 and code drops to 20.
        if (StaticValue.goldNumber >= StaticValue.openLevelUse || StaticValue.codeNumber>=100)
        {
            if(StaticValue.goldNumber >=StaticValue.openLevelUse)
                StaticValue.goldNumber = StaticValue.goldNumber - StaticValue.openLevelUse;
            else
                StaticValue.codeNumber = StaticValue.codeNumber - 100;
            Destroy(openLevelDialog);
            // Score 0 marks the level unlocked with no stars, and the same value is written to the
            // table so InitLevel reads it next time.
            listLevel[clickId].SetScore(0);
            listLevel[clickId].InitStar();
            DateBaseManage.UpdateDataBase(levelName, clickId, 0);
            DateBaseManage.UpdateUserData();
        }
    }
    void DOLGetGold()
    {
        topUpDialog = (GameObject)Instantiate(pre_topUpDialog);
        topUpDialog.name = "TopUpDialog";
        // dialogState 4 lets the back key find this dialog by its name TopUpDialog and destroy it.
        WelcomeManage.dialogState = 4;
        topUpDialog.transform.FindChild("Btn_getFree").FindChild("Button").GetComponent<UIButtonMessage>().target = GameObject.Find("Main Camera");
        topUpDialog.transform.FindChild("Btn_getZFB").FindChild("Button").GetComponent<UIButtonMessage>().target = GameObject.Find("Main Camera");
        topUpDialog.transform.position = new Vector3(0, 0, -1);
        Destroy(openLevelDialog);
    }
    void DTopUpGetFree()
    {
        AdTopUpManage.OpenAdWall();
        Destroy(topUpDialog);
        WelcomeManage.dialogState = 0;
    }
    void DTopUpZFB()
    {
        payNumberDialog = (GameObject)Instantiate(pre_payNumberDialog);
        payNumberDialog.name = "PayNumber";
        // State 5 pairs with the name PayNumber for the back key; the three buttons message the
        // dialog object itself rather than the camera.
        WelcomeManage.dialogState = 5;
        payNumberDialog.transform.FindChild("AddNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
        payNumberDialog.transform.FindChild("DeleNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
        payNumberDialog.transform.FindChild("BuySure").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
        Destroy(topUpDialog);
    }

    void ManageMove()
    {
        // One swipe direction is read per frame and passed to every level entry.
        moveDir = UseMethod.TouchMoveDirection();
        for (int i = 0; i < listLevel.Count; i++)
        {
            listLevel[i].MoveObject(moveDir);
        }
    }

    /// <summary>
    /// Returns the code column of the row whose id matches, parsed as an int: -1 when no row
    /// matches, and the last row read when several do.
    /// </summary>
    int ReadDateBase(string tabName, string id, DateBase db)
    {
        int result = -1;

        SqliteDataReader dr = db.SelectWhere(tabName, DateBaseManage.tabInfo, new string[] { "id" }, new string[] { "=" }, new string[] { id });
        while (dr.Read())
        {
            result = int.Parse(dr.GetString(dr.GetOrdinal("code")));
        }
        return result;
    }


    void ButtonView()
    {
        // The viewer opens only when no dialog is showing; maxViewId must be set before
        // InitViewImage, because its Sliding(0) reads it.
        if (openLevelDialog != null || WelcomeManage.dialogState != 0 || isViewImg)
        {
            return;
        }
        isViewImg = true;
        CheckMaxViewId();
        InitViewImage();
    }
    void Slide()
    {
        if (!isViewImg || saveState == 2)
        {
            return;
        }
        // Case 0 samples a swipe; a swipe of 1 is refused at the first image and -1 at the last,
        // so nowImgId stays within 0..maxViewId.
        switch (rotateState)
        {
            case 0:
                if (Application.platform == RuntimePlatform.Android)
                {
                    rotateState = FingerTouch.TouchMoveDir();
                }
                else
                {
                    rotateState = UseMethod.TouchMoveDirection();
                }
                if ((rotateState == 1 && nowImgId == 0) || (rotateState == -1 && nowImgId == maxViewId))
                {
                    rotateState = 0;
                }
                break;
            case -1:
                // A swipe cancels a shown save button: any nonzero save state becomes 4, and
                // SaveImage then removes the button.
                saveState = saveState == 0 ? 0 : 4;
                // On the frame a step would pass 1, timeRotate jumps by a whole 1, so the closing
                // turn 90 * (2 - timeRotate) is exactly the rest of the quarter turn. Example:
                // 0.95 becomes 1.95, and the last turn is 4.5 degrees, for 90 in total.
                timeRotate = timeRotate + Time.deltaTime * rotateSpeed <= 1 ? timeRotate + Time.deltaTime * rotateSpeed : timeRotate + 1;
                if (timeRotate <= 1)
                {
                    // This is the same pivot that SetViewPosition uses, so each quarter turn
                    // brings the neighbouring face to the front.
                    viewImg.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.up, 90 * Time.deltaTime * rotateSpeed);
                }
                else
                {
                    viewImg.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.up, 90 * (2 - timeRotate));
                    rotateState = 0;
                    timeRotate = 0;
                    nowImgId += 1;

                    whichViewIsFront = whichViewIsFront + 1 <= 3 ? whichViewIsFront + 1 : 0;
                    // Shows the new neighbour ahead and hides the image two behind.
                    Sliding(-1);
                }
                break;
            case 1:
                saveState = saveState == 0 ? 0 : 4;
                timeRotate = timeRotate + Time.deltaTime * rotateSpeed <= 1 ? timeRotate + Time.deltaTime * rotateSpeed : timeRotate + 1;
                if (timeRotate <= 1)
                {
                    viewImg.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.down, 90 * Time.deltaTime * rotateSpeed);
                }
                else
                {
                    viewImg.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.down, 90 * (2 - timeRotate));
                    rotateState = 0;
                    timeRotate = 0;
                    nowImgId -= 1;

                    whichViewIsFront = whichViewIsFront - 1 <= 0 ? whichViewIsFront - 1 : 3;
                    // Shows the new neighbour behind and hides the image two ahead.
                    Sliding(1);
                }
                break;
        }
    }
    void SaveImage()
    {
        if (!isViewImg)
        {
            return;
        }
        // A long press starts the flow only when it is idle.
        if (saveState == 0 && FingerTouch.isFingerLongPress())
        {
            Debug.Log("-------------------------long press");
            saveState = 1;           
        }
        switch (saveState)
        {
            case 0:
                break;
            case 1:
                if (saveBtn == null)
                {
                    // The first ten characters of levelName choose between the two save-button
                    // prefabs.
                    if (levelName.Substring(0, 10).Equals("girlzzz_yq"))
                    {
                        saveBtn = (GameObject)Instantiate(pre_saveS);
                    }
                    else
                    {
                        saveBtn = (GameObject)Instantiate(pre_saveH);
                    }
                    
                }
                break;
            case 2:
                saveLoad = (GameObject)Instantiate(pre_saveLoad);
                string imagePath = GetImagePath();
                texture2d = (Texture2D)Resources.Load(imagePath, typeof(Texture2D));
                // Each source texture holds two 504x896 images side by side: even indexes take the
                // left half and odd indexes the right half, matching the pairing in GetImagePath.
                int x = nowImgId % 2 == 0 ? 0 : 504;
                Color[] color = texture2d.GetPixels(x, 0, 504, 896);
                NewTexture2d = new Texture2D(504, 896);
                NewTexture2d.SetPixels(color);
                NewTexture2d.Apply();
                byt = NewTexture2d.EncodeToPNG();
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // Time.time in the file name keeps saves from one session apart; the folder is
                // created on first use.
                File.WriteAllBytes(path+"/ML" + Time.time + ".png", byt);
                saveState = 3;
                break;
            case 3:
                Destroy(saveBtn);
                Destroy(saveLoad);
                // References are dropped before UnloadUnusedAssets so the loaded texture can be
                // released.
                texture2d = null;
                byt = null;
                NewTexture2d = null;
                savedTost = (GameObject)Instantiate(pre_savedTost);
                saveState = 0;
                Resources.UnloadUnusedAssets();
                break;
            case 4:
                Destroy(saveBtn);
                saveState = 0;
                break;
        }
    }

    void InitViewImage()
    {
        // Characters 0-6 of levelName name the class folder, and characters 8-9 name the theme
        // folder.
        string className = levelName.Substring(0, 7);
        string themeName = levelName.Substring(8, 2);
        for (int i = 0; i < 12; i++)
        {
            preViewImage = (GameObject)Resources.Load("PreAniLevel/GameLevel/"+className+"/"+themeName +"/"+ levelName + "_" + i);

            UIAtlas atlas = preViewImage.transform.GetChild(0).GetComponent<UIAtlas>();
            // Before instantiating, the atlas is reduced to a single sprite p1 that covers the
            // half of the texture holding image i.
            atlas.spriteList.Clear();
            atlas.spriteList.Add(new UIAtlas.Sprite());
            atlas.spriteList[0].outer = new Rect(504 * (i % 2), 128, 504, 896);
            atlas.spriteList[0].name = "p1";

            viewImage[i] = (GameObject)Instantiate(preViewImage);
            viewImage[i].transform.GetChild(0).transform.localScale = new Vector3(504, 896, 1);
            viewImage[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "p1";
            // Parenting to ViewImg makes each image turn with the box in Slide.
            viewImage[i].transform.parent = viewImg.transform;
  
            viewImage[i].name = "view_" + i;
            SetViewPosition(viewImage[i], i % 4);
            // Every image starts hidden; Sliding(0) then shows image 0 and, if it exists, image 1.
            viewImage[i].SetActive(false);
        }
        Sliding(0);

    }
    /// <summary>
    /// Keeps the current image and its neighbours active; because images four apart share a face,
    /// only these three may show. Example: after a forward turn to 5, images 4, 5 and 6 are on and
    /// 3 is turned off.
    /// </summary>
    void Sliding(int direction)
    {
        if (nowImgId != 0)
        {
            viewImage[nowImgId - 1].SetActive(true);
        }
        viewImage[nowImgId].SetActive(true);
        if (nowImgId != maxViewId)
        {
            viewImage[nowImgId + 1].SetActive(true);
        }
        if (direction == -1)
        {
            if (nowImgId - 2 >= 0)
            {
                viewImage[nowImgId - 2].SetActive(false);
            }
        }
        else if (direction == 1)
        {
            if (nowImgId + 2 <= maxViewId)
            {
                viewImage[nowImgId + 2].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Places an image on one of four faces: 0 faces the viewer, 1 is turned 90 degrees onto the
    /// side, and 2 and 3 are turned a further 90 and 180 degrees about the box pivot.
    /// </summary>
    void SetViewPosition(GameObject obj, int location)
    {
        switch (location)
        {
            case 0:
                obj.transform.position = new Vector3(0, 0, -1);
                break;
            case 1:
                obj.transform.position = new Vector3(1.57f, 0, -1);
                obj.transform.RotateAround(new Vector3(0.785f, 1, -1), Vector3.down, 90);
                break;
            case 2:
                obj.transform.position = new Vector3(1.57f, 0, -1);
                obj.transform.RotateAround(new Vector3(0.785f, 1, -1), Vector3.down, 90);
                obj.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.down, 90);
                break;
            case 3:
                obj.transform.position = new Vector3(1.57f, 0, -1);
                obj.transform.RotateAround(new Vector3(0.785f, 1, -1), Vector3.down, 90);
                obj.transform.RotateAround(new Vector3(0, 0, -0.215f), Vector3.down, 180);
                break;
        }
    }

    void EscapeBtn()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // In state 0 the back key closes the viewer first, then the tip, and otherwise returns
            // to scene_level unless a save is being written.
            switch (WelcomeManage.dialogState)
            {
                case 0:
                    if (isViewImg)
                    {
                        // Viewer state is reset, so the next ButtonView rebuilds maxViewId
                        // starting from 0.
                        for (int i = 0; i < 12; i++)
                        {
                            Destroy(viewImage[i]);
                        }
                        if (saveState != 0)
                        {
                            Destroy(saveBtn);
                            saveState = 0;
                        }
                        isViewImg = false;
                        nowImgId = 0;
                        maxViewId = 0;
                        rotateState = 0;
                        timeRotate = 0;
                    }
                    else if (tost != null)
                    {
                        Destroy(tost);
                    }
                    else if (saveState != 2)
                    {
                        Application.LoadLevelAsync("scene_level");
                    }
                    break;
                case 1:                  
                    break;
                case 2:
                    Destroy(GameObject.Find("DeleAdDialog"));
                    break;
                case 3:
                    Destroy(GameObject.Find("DeleAdSuccessDialg"));
                    break;
                case 4:
                    Destroy(GameObject.Find("TopUpDialog"));
                    break;
                case 5:
                    Destroy(GameObject.Find("PayNumber"));
                    break;
                case 6:
                    break;
            }
            // Every dialog state is cleared after the key, once any dialog found by name has been
            // destroyed.
            WelcomeManage.dialogState = 0;

        }
    }

    void Tost()
    {
        // The tip is shown once, and the stored PlayerPrefs flag makes later viewer openings skip
        // it; any mouse release dismisses it.
        if (DateBaseManage.isShowTost == 0 && isViewImg && tost == null)
        {
            tost = (GameObject)Instantiate(pre_Tost);
            DateBaseManage.isShowTost = 1;
            PlayerPrefs.SetInt("isShowTost", 1);
        }
        if (tost != null && Input.GetMouseButtonUp(0))
        {
            Destroy(tost);
        }
    }
    /// <summary>
    /// Counts unlocked levels and subtracts one to get the last index. Example: three unlocked
    /// levels give 2. The count adds to the current value, which EscapeBtn resets to 0.
    /// </summary>
    void CheckMaxViewId()
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].GetScore() > (-1))
            {
                maxViewId++;
            }
        }
        maxViewId--;
    }

    /// <summary>
    /// Builds the Resources path of the texture that holds the current image. Images are stored in
    /// pairs, and the suffix is the pair's two one-based numbers, each padded to two digits.
    /// Example: nowImgId 2 gives 0304, and so does nowImgId 3. An unmatched class or theme returns
    /// an empty string.
    /// </summary>
    string GetImagePath()
    {
        string className = levelName.Substring(0, 7);
        string themeName = levelName.Substring(8, 2);
        string imagePath=string.Empty;
        string path = string.Empty;
        if (nowImgId % 2 == 0)
        {
            path = nowImgId + 1 > 9 ? (nowImgId + 1).ToString() : "0" + (nowImgId + 1).ToString();
            path += nowImgId + 2 > 9 ? (nowImgId + 2).ToString() : "0" + (nowImgId + 2).ToString();
        }
        else
        {
            path = nowImgId > 9 ? nowImgId.ToString() : "0" + nowImgId.ToString();
            path += nowImgId + 1 > 9 ? (nowImgId + 1).ToString() : "0" + (nowImgId + 1).ToString();
        }
        if (className.Equals("animalz"))
        {
            imagePath = "Image/Level/Animal/Animal1/Animal_animal_" + path;
        }   
        else if (className.Equals("carzzzz"))
        {
            if (themeName.Equals("hc"))
            {
                imagePath = "Image/Level/Car/Car/Car_car_" + path;
            }
            else
            {
                imagePath = "Image/Level/Car/Model/Car_model_" + path;
            }
        }
        else if (className.Equals("cartoon"))
        {
            imagePath = "Image/Level/Cartoon/Cartoon1/Cartoon_cartoon_" + path;
        }
        else if (className.Equals("gamezzz"))
        {
            imagePath = "Image/Level/Game/Game1/Game_game_" + path;
        }
        else if (className.Equals("girlzzz"))
        {
            if (themeName.Equals("ml"))
            {
                imagePath = "Image/Level/Girl/ML/Girl_ML_" + path;
            }
            else if (themeName.Equals("qx"))
            {
                imagePath = "Image/Level/Girl/QX/Girl_QX_" + path;
            }
            else if (themeName.Equals("yh"))
            {
                imagePath = "Image/Level/Girl/YH/Girl_YH_" + path;
            }
            else if (themeName.Equals("yq"))
            {
                imagePath = "Image/Level/Girl/YQ/Girl_YQ_" + path;
            }
        }
        else if (className.Equals("scenery"))
        {
            if (themeName.Equals("ms"))
            {
                imagePath = "Image/Level/Nature/MingSheng/Scenery_MS_" + path;
            }
            else
            {
                imagePath = "Image/Level/Nature/Scenery_nature/Scenery_nature_" + path;
            }
        }
        else if (className.Equals("starzzz"))
        {
            imagePath = "Image/Level/Star/Star1/Star_star_" + path;
        }
        return imagePath;
    }

}
