/*
 * Draws a paged on-screen control menu for a movie player and forwards each button press to the
 * CustomPoleMediaPlayer component on the "MovieManager" object. The integer mode picks the page
 * that OnVRGUI draws on each GUI pass; the tab arrows call GoNextPage and GoBackPage, which cycle
 * through page 0 and pages 10 to 16, while the help pages (1, 2), the clock (3) and the progress
 * pages (4, -1) are reached by setting mode directly. Initialize runs lazily on the first OnVRGUI
 * call: it caches the player, builds text styles, and finds and hides two tinted planes, NDPlane
 * and NDPlaneY. Update swaps those planes' layers on a timer while Fake3Dmode is 1, so it relies
 * on Initialize having already found them.
 */
using UnityEngine;
using System;
using System.IO;

public class MoviePlayerHUD : VRGUI
{
    /// <summary>
    /// skin is the default skin and the base for the styles built in Initialize. msgskin styles the
    /// move and rotate buttons and the clock, Tabskin styles the tab row, and the volume skins
    /// carry the look of the blank-labelled volume buttons.
    /// </summary>
    public GUISkin skin, msgskin, VolUpskin,VolDnskin,Tabskin;
    /// <summary>
    /// Built once in Initialize from skin. style is a button with grey text that turns white on
    /// hover or press, used for the countdown button. stylelime and stylelime2 are labels in the
    /// given font at 24 and 30 points.
    /// </summary>
    private GUIStyle style,stylelime,stylelime2;
    /// <summary>
    /// Page selector read by OnVRGUI: 0 is the main page, 1 and 2 are help images, 3 is a clock, 4
    /// and -1 are progress pages, and 10 to 16 are the tabbed pages.
    /// </summary>
    public int mode;
    public Texture2D HelpImage1, HelpImage2;
    /// <summary>
    /// Shown on every countdown button rounded by "F0", so 12.6 displays as "13".
    /// </summary>
    public float countdown;
    private GameObject MovieManager;
    private CustomPoleMediaPlayer mp;
    /// <summary>
    /// Any non-empty value is drawn as a full-screen label on every pass, before whichever page is
    /// active.
    /// </summary>
    public string msg = string.Empty;
    /// <summary>
    /// Shown in the text area of page 4 and as the title label of page 11.
    /// </summary>
    public string filename = string.Empty;
    public string state = string.Empty;
    /// <summary>
    /// Range 0 to 100. Pages 4, -1 and 11 each draw a slider bound to this one field and write the
    /// user's drag back into it.
    /// </summary>
    public float slider = 50f;
    /// <summary>
    /// Set to true until the first OnVRGUI call runs Initialize, which clears it.
    /// </summary>
    private bool Init = true;
    public Font font;
    /// <summary>
    /// Scroll offset of the screen list on page 14. It is kept between passes so the list holds its
    /// position while the user scrolls.
    /// </summary>
    private Vector2 scrollPosition = new Vector2(0, 0);
    /// <summary>
    /// Only decides where the "#3" button on page 11 leads: page 12 when true, the main page when
    /// false.
    /// </summary>
    public bool UsePulfrich3D = true;
    /// <summary>
    /// 0 means the two filter planes are inactive; 1 means both are active, and Update and page 12
    /// then act on them.
    /// </summary>
    public int Fake3Dmode = 0;
    private GameObject NDPlane;
    private GameObject NDPlaneY;
    /// <summary>
    /// Opacity of the filter planes, from 0 to 1, shown on page 12 as a percentage, so 0.2 reads
    /// "20.0 %".
    /// </summary>
    private float NDslider = 0.2f;
    
    //以下プルフリッヒ方式
    private float FilterCounter = 0f;
    /// <summary>
    /// When true, Update swaps the two planes' layers every five minutes while Fake3Dmode is 1.
    /// </summary>
    private bool AutoChangeFilter = true;
    /// <summary>
    /// Selects the colour scheme that page 12 applies to the planes: grey when true, yellow and
    /// blue when false.
    /// </summary>
    private bool UseNDGray = false;

    
    void Update()
    {
        //自動 L右R左 切り替え
        if ((AutoChangeFilter) && (Fake3Dmode == 1))
        {
            // deltaTime accumulates only while both conditions hold, so time spent with the effect
            // off or auto-swap disabled does not count toward the next swap.
            FilterCounter += Time.deltaTime;
            if (FilterCounter > 300f) //5分ごと
            {
                // The counter is reset to zero rather than reduced by 300, so the fraction of a
                // frame past the limit is dropped.
                FilterCounter = 0f;
                // Same swap as the " L/R" button on page 12. After the first swap the planes
                // always sit on opposite layers, 8 and 9.
                if (NDPlane.layer == 8)
                {
                    NDPlane.layer = 9;
                    NDPlaneY.layer = 8;
                }
                else
                {
                    NDPlane.layer = 8;
                    NDPlaneY.layer = 9;
                }
            }
        }

    }

    /// <summary>
    /// Called from OnVRGUI on its first pass. Init is cleared first so this runs only once.
    /// GameObject.Find returns only active objects, so both planes must be active in the scene when
    /// this runs. They are hidden right after being found, and the stored references are what later
    /// code uses to show them again.
    /// </summary>
    private void Initialize()
    {
        Init = false;
        MovieManager = GameObject.Find("MovieManager");
        mp = MovieManager.GetComponent<CustomPoleMediaPlayer>();
        // Copies the skin's button style so that changing its text colours does not alter
        // skin.button itself.
        style = new GUIStyle(skin.button);
        style.normal.textColor = Color.gray;
        style.hover.textColor = Color.white;
        style.active.textColor = Color.white;
        style.focused.textColor = Color.white;
        style.onHover.textColor = Color.white;
        style.onNormal.textColor = Color.white;
        stylelime = new GUIStyle(skin.label);
        stylelime.font = font;
        stylelime.fontSize = 24;
        stylelime2 = new GUIStyle(skin.label);
        stylelime2.font = font;
        stylelime2.fontSize = 30;
        // Found before being hidden, because once inactive the planes could no longer be found by
        // name.
        NDPlane = GameObject.Find("NDPlane");
        NDPlane.SetActive(false);

        NDPlaneY = GameObject.Find("NDPlaneY");
        NDPlaneY.SetActive(false);
    }

    /// <summary>
    /// Draws the shared tab row of back, next and help buttons in a 400 by 50 area that sits 50
    /// pixels above the page area each tabbed page places at height/2 - 180. On a 1920 by 1080
    /// screen it spans x 760 to 1160 and y 310 to 360. Every tabbed page calls this before drawing
    /// its own area.
    /// </summary>
    void MakeTab()
    {
        GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180 -50, 400, 50));
        GUILayout.BeginHorizontal("box");
        if (GUILayout.Button("<<<", Tabskin.button))
        {
            GoBackPage();
        }
        if (GUILayout.Button(">>>", Tabskin.button))
        {
            GoNextPage();
        }//次画面
        GUILayout.Space(30);
        
        if (GUILayout.Button("?", Tabskin.button))
        {
            // Help is reached by setting mode directly, not through the page cycle.
            mode = 1;//ヘルプ
        }//ヘルプページ

        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws the page selected by mode. Because immediate-mode GUI calls this on several passes per
    /// frame, Button handlers fire once per click, while RepeatButton handlers return true on each
    /// pass the button is held, so volume and movement calls repeat while pressed. Every page
    /// except 1 to 4 and -1 draws only while acceptMouse is true.
    /// </summary>
    public override void OnVRGUI()
    {
        if (Init)
        {
            Initialize();
        }

        // Set before any control is drawn so that all controls without an explicit style use this
        // skin.
        GUI.skin = skin;
        // Drawn first, so the controls of the current page appear on top of the message.
        if (!msg.Equals(string.Empty))
        {
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), msg);
        }
        if (mode == 0)
        {
            if (acceptMouse)
            {
                MakeTab();

                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 400, 210));

                GUILayout.BeginHorizontal("box");
                string playLabel = " PLAY";
                // MovieInstance is checked for null before IsPlaying is read. Either way the same
                // button calls MyMoviePause; only its label changes.
                if ((mp._movie.MovieInstance!=null)&&(mp._movie.MovieInstance.IsPlaying))
                {
                    playLabel = "PAUSE";
                }
                if (GUILayout.Button(playLabel, GUILayout.Width(120f)))
                {
                    mp.MyMoviePause();
                }
                if (GUILayout.Button("OPEN"))
                {
                    mp.MyFileOpen();
                }
                if (GUILayout.Button("<<", GUILayout.Width(75)))
                {
                    mp.MyMovieBack();
                }
                if (GUILayout.Button(">>", GUILayout.Width(75)))
                {
                    mp.MyMovieNext();
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                // Goes to page 10, the same page GoNextPage reaches from 0.
                if (GUILayout.Button("#1"))
                {
                    mode = 10;
                }//次画面
                GUILayout.Space(30);
                if (GUILayout.Button("ViewRESET"))
                {
                    mp.MyViewReset(false);
                }
                GUILayout.Space(30);
                // Pressing the countdown clears acceptMouse, which hides every tabbed page until
                // something sets it again. Pages 4 and -1 set it back to true themselves.
                if (GUILayout.Button(countdown.ToString("F0"),style, GUILayout.Width(70)))
                {
                    acceptMouse = false;
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("Screen"))
                {
                    mode = 14;
                }
                if (GUILayout.Button("2D/3D"))
                {
                    mode = 15;
                }
                // The volume buttons have blank text, so their look comes entirely from the two
                // volume skins.
                if (GUILayout.RepeatButton("  ", VolDnskin.button))
                {
                    mp.MyVolumeDn();
                }
                if (GUILayout.RepeatButton("  ", VolUpskin.button))
                {
                    mp.MyVolumeUp();
                }
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 1)
        {
            // A 1024 by 512 image centred on screen. Clicking it shows the second image, and
            // clicking that returns to page 0.
            if (GUI.Button(new Rect((Screen.width * 1 / 2) - 512, (Screen.height * 1 / 2) - 256, 1024, 512), HelpImage1))
            {
                mode = 2;
            }
        }
        else if (mode == 2)
        {
            if (GUI.Button(new Rect((Screen.width * 1 / 2) - 512, (Screen.height * 1 / 2) - 256, 1024, 512), HelpImage2))
            {
                mode = 0;
            }
        }
        else if (mode == 3)
        {
            // Only a cyan HH:mm:ss clock is drawn, with no buttons, so leaving this page needs
            // GoNextPage, GoBackPage or an outside change to mode.
            GUI.Label(new Rect(0, Screen.height * 3 / 4, Screen.width, 100f), "<color=#00CCFF>" + System.DateTime.Now.ToString("HH:mm:ss") + "</color>");
        }
        else if (mode == 4)
        {
            // acceptMouse is forced back on at every pass, so a menu hidden by the countdown
            // returns after this page is left.
            acceptMouse = true;
            GUI.TextArea(new Rect(Screen.width * 1 / 10, Screen.height * 1 / 4, Screen.width * 8 / 10, 300), filename);
            GUI.Label(new Rect(0, Screen.height * 3 / 4, Screen.width, 100f), state);
            // Centred slider spanning the middle six tenths of the width, just above the state
            // label at three quarters of the height.
            Rect range = new Rect(Screen.width * 2 / 10, Screen.height * 11 / 16, Screen.width * 6 / 10, 50);
            slider = GUI.HorizontalSlider(range, slider, 0.0f, 100.0f);
        }
        else if (mode == -1)
        {
            // Same as page 4 but without the file name, and the label and slider are placed near
            // mid-height.
            acceptMouse = true;
            GUI.Label(new Rect(0, Screen.height * 2 / 4, Screen.width, 100f), state);
            Rect range = new Rect(Screen.width * 2 / 10, Screen.height * 17 / 32, Screen.width * 6 / 10, 50);
            slider = GUI.HorizontalSlider(range, slider, 0.0f, 100.0f);
        }
        else if (mode == 10)
        {
            if (acceptMouse)
            {
                MakeTab();

                // The area is 500 wide but starts at the same x as the 400-wide tab row, so it
                // extends 100 pixels further right than the tabs.
                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 500, 210));
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("Shuffle"))
                {
                    mp.MyMovieShuffle();
                }
                if (GUILayout.Button("Save"))
                {
                    mp.MyMovieSave();
                }
                if (GUILayout.Button("Del", GUILayout.ExpandWidth(true)))
                {
                    mp.MyMovieDel();
                }
                if (GUILayout.Button("ScrLock"))
                {
                    mp.MyMovieLock();
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("#2", GUILayout.Width(50f)))
                {
                    // MyMovieSliderSet is called only here, before page 11 opens. Reaching page 11
                    // with the tab arrow goes through GoNextPage, which does not call it.
                    mp.MyMovieSliderSet();
                    mode = 11;
                }//次画面
                if (GUILayout.Button("RESET", msgskin.button, GUILayout.Width(130f)))
                {
                    mp.MyViewReset(true);
                }
                // The arrow and rotate buttons use RepeatButton, so the player's move and rotate
                // methods are called on each pass while the button is held.
                if (GUILayout.RepeatButton("↶", msgskin.button))
                {
                    mp.MyRotateLeft();
                }
                if (GUILayout.RepeatButton("↑", msgskin.button))
                {
                    mp.MyMoveUp();
                }
                if (GUILayout.RepeatButton("↷", msgskin.button))
                {
                    mp.MyRotateRight();
                }
                if (GUILayout.RepeatButton("⇧", msgskin.button))
                {
                    mp.MyMoveFront();
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button(countdown.ToString("F0"),style, GUILayout.Width(50)))
                {
                    acceptMouse = false;
                }

                // The clock is redrawn on each pass and shows hours and minutes only.
                GUILayout.Label(System.DateTime.Now.ToString("HH:mm"), msgskin.label, GUILayout.Width(130f));

                if (GUILayout.RepeatButton("←", msgskin.button))
                {
                    mp.MyMoveLeft();
                }
                if (GUILayout.RepeatButton("↓", msgskin.button))
                {
                    mp.MyMoveDown();
                }
                if (GUILayout.RepeatButton("→", msgskin.button))
                {
                    mp.MyMoveRight();
                }
                if (GUILayout.RepeatButton("⇩", msgskin.button))
                {
                    mp.MyMoveBack();
                }
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 11)
        {
            if (acceptMouse)
            {
                MakeTab();

                GUILayout.BeginArea(new Rect((Screen.width / 2) - 400, (Screen.height / 2) - 180, 800, 250));
                GUILayout.BeginHorizontal("box");
                GUILayout.Label(filename, stylelime);
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");

                // The two branches draw identical "#3" buttons; only the page they lead to
                // differs.
                if (UsePulfrich3D)
                {
                if (GUILayout.Button("#3"))
                    {
                        mode = 12;
                    }//次画面
                }
                else
                {
                    if (GUILayout.Button("#3"))
                    {
                        mode = 0;
                    }//次画面
                }

                if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.Width(70)))
                {
                    acceptMouse = false;
                }
                GUILayout.Label(state, stylelime2);
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                // Writes into the same slider field that pages 4 and -1 use.
                slider = GUILayout.HorizontalSlider(slider, 0.0f, 100.0f);
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 12)
        {
            if (acceptMouse)
            {
                MakeTab();

                GUILayout.BeginArea(new Rect((Screen.width / 2) - 400, (Screen.height / 2) - 180, 800, 180));
                GUILayout.BeginHorizontal("box");
                // The label shows the scheme currently selected. Clicking only flips UseNDGray;
                // the new colours are applied further down on each pass while Fake3Dmode is 1.
                string NDstr = "Yellow/Blue";
                if (UseNDGray) NDstr = "Gray";
                if (GUILayout.Button(NDstr,GUILayout.Width(250f)))
                {
                    UseNDGray = !UseNDGray;
                }
                string Fake3Dstr = "/ <color=gray>OFF</color>";
                // The status reads "ON Right" when NDPlane is on layer 9 and "ON Left" on any
                // other layer.
                if (Fake3Dmode == 1)
                {
                    if (NDPlane.layer == 9) Fake3Dstr = "/ <color=red>ON Right</color>";
                    else Fake3Dstr = "/ <color=red>ON Left</color>";
                }
                GUILayout.Label("プルフリッヒ方式　3D " + Fake3Dstr,stylelime);
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("#4"))
                {
                    mode = 13;
                }//次画面
                if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.Width(70)))
                {
                    acceptMouse = false;
                }

                // Turns both planes on or off together, keeping their active state in step with
                // Fake3Dmode.
                if (GUILayout.Button("ON/OFF"))
                {
                    if (Fake3Dmode == 0)
                    {
                        Fake3Dmode = 1;
                        NDPlane.SetActive(true);
                        NDPlaneY.SetActive(true);
                    }
                    else
                    {
                        Fake3Dmode = 0;
                        NDPlane.SetActive(false);
                        NDPlaneY.SetActive(false);
                    }
                }
                // If the effect is off, this turns it on first and then swaps the layers, so one
                // press both enables it and flips the side.
                if (GUILayout.Button(" L/R"))
                {
                    if (Fake3Dmode == 0)
                    {
                        Fake3Dmode = 1;
                        NDPlane.SetActive(true);
                        NDPlaneY.SetActive(true);
                    }

                    if (NDPlane.layer == 8)
                    {
                        NDPlane.layer = 9;
                        NDPlaneY.layer = 8;
                    }
                    else
                    {
                        NDPlane.layer = 8;
                        NDPlaneY.layer = 9;
                    }
                }
                string AutoString = "<color=gray>Auto L⇔R</color>";
                if (AutoChangeFilter)
                {
                    AutoString = "<color=red>Auto L⇔R</color>";
                }
                if (GUILayout.Button(AutoString))
                {
                    AutoChangeFilter = !AutoChangeFilter;
                }

                GUILayout.Label((NDslider * 100.0f).ToString("F1") + " %" ,stylelime2);
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                // The slider is written back every pass, so dragging it changes the opacity used
                // just below.
                NDslider = GUILayout.HorizontalSlider(NDslider, 0.0f, 1.0f);

                // Colours are reapplied on each pass only while this page is visible and the
                // effect is on. In Gray mode NDPlane is black at NDslider opacity and NDPlaneY is
                // fully transparent; otherwise NDPlane is blue and NDPlaneY yellow, both at
                // NDslider opacity.
                if (Fake3Dmode == 1)
                {
                    if (UseNDGray)
                    {
                        NDPlane.renderer.material.color = new Color(0, 0, 0, NDslider);
                        NDPlaneY.renderer.material.color = new Color(1, 1, 1, 0f);
                    }
                    else
                    {
                        NDPlane.renderer.material.color = new Color(0, 0, 1, NDslider);
                        NDPlaneY.renderer.material.color = new Color(1, 1, 0, NDslider);
                    }
                }
                GUILayout.EndHorizontal();
                GUILayout.EndArea();

            }
        }
        else if (mode == 15)
        {
            //2D 3Dスクリーン切り替え
            if (acceptMouse)
            {
                // 2D/3D screen layout page. Each layout button first changes the shared SBSstate
                // flags and then calls MyChange3DScreenBtn so the player rebuilds its screen from
                // them.
                MakeTab();

                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 500, 300));
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("#7"))
                {
                    mode = 16;
                }//次画面
                if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.Width(70)))
                {
                    acceptMouse = false;
                }

                if (GUILayout.Button("TopAndBottom",GUILayout.ExpandWidth(true)))
                {
                    SBSstate.setTaB();
                    mp.MyChange3DScreenBtn();
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                // Red marks the current setting. If side-by-side is not active, neither choice is
                // marked, even in top-and-bottom mode.
                string sizestr = "Full/<color=red>Half</color>";
                if (!SBSstate.isHalf) sizestr = "<color=red>Full</color>/Half";
                if (!SBSstate.isSBS) sizestr = "Full/Half";
                if (GUILayout.Button(sizestr,GUILayout.ExpandWidth(true)))
                {
                    // The flag flips in every layout, but the screen is rebuilt only in
                    // side-by-side or top-and-bottom, where the setting is used.
                    SBSstate.isHalf = !SBSstate.isHalf;
                    if ((SBSstate.isSBS)||(SBSstate.isTaB))
                    {
                        mp.MyChange3DScreenBtn();
                    }
                }
                // Same pattern as the size toggle: the flag flips in any layout and the screen is
                // rebuilt only in side-by-side or top-and-bottom.
                string lrstr ="<color=red>Left</color>-Right";
                if (!SBSstate.isLR) lrstr = "Right-<color=red>Left</color>";
                if (!SBSstate.isSBS) lrstr = "Right-Left";
                if (GUILayout.Button(lrstr ,GUILayout.ExpandWidth(true)))
                {
                    SBSstate.isLR = !SBSstate.isLR;
                    if ((SBSstate.isSBS)||(SBSstate.isTaB))
                    {
                        mp.MyChange3DScreenBtn();
                    }
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button(" 2D", GUILayout.ExpandWidth(true)))
                {
                    // Switching to 2D also returns to the main page.
                    SBSstate.set2D();
                    mp.MyChange3DScreenBtn();
                    mode = 0;
                }
                if (GUILayout.Button(" SideBySide", GUILayout.ExpandWidth(true)))
                {
                    SBSstate.setSBS();
                    mp.MyChange3DScreenBtn();
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("Synopter ", GUILayout.ExpandWidth(true)))
                {
                    // Starts the left-screen offset at -0.5 and opens page 13, where it can be
                    // fine-tuned.
                    SBSstate.setSynopter();
                    mp.MyChange3DScreenBtn();
                    mp.LeftScreenDiff = -0.5f;
                    mode = 13;
                }
                // Opens the filter page directly, whatever UsePulfrich3D is set to.
                if (GUILayout.Button("プルフリッヒ効果", GUILayout.ExpandWidth(true)))
                {
                    mode = 12;
                }
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 14)
        {
            //スクリーン切り替え
            if (acceptMouse)
            {
                MakeTab();

                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 500, 310));
                GUILayout.BeginHorizontal("box");
				//左に幅90の縦boxを作って、ナビのボタンを並べる
				GUILayout.BeginVertical("box",GUILayout.Width(90f));
				// Returns to page 0, whereas the next tab arrow would go on to page 15.
				if (GUILayout.Button("#6", GUILayout.ExpandWidth(true))) {
					mode = 0;
				} //次画面
				if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.ExpandWidth(true))) {
					acceptMouse = false;
				}
				GUILayout.EndVertical();


				//スクロール表示
				scrollPosition = GUILayout.BeginScrollView(scrollPosition);

                // mp.ol holds path strings and ScreenState counts from 1, so entry i matches
                // screen i + 1. With three entries and ScreenState 2, the second name is shown in
                // red.
                for (int i = 0; i < mp.ol.Count; i++)
                {
                    // The button shows only the file name without its folder or extension.
                    string n = Path.GetFileNameWithoutExtension((string)mp.ol[i]);
                    if (mp.ScreenState == (i + 1)) n = "<color=red>" + n + "</color>";
                    if (GUILayout.Button(n, GUILayout.ExpandWidth(true)))
                    {
                        mp.MyChangeScreen( (i + 1));
                    }
                }
                GUILayout.EndScrollView();
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 13)
        {
            if (acceptMouse)
            {
                MakeTab();

                // Page for adjusting mp.LeftScreenDiff.
                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 400, 210));
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("#5", GUILayout.ExpandWidth(true)))
                {
                    mode = 16;
                }
                if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.ExpandWidth(true)))
                {
                    acceptMouse = false;
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("Synopter"))
                {
                    SBSstate.setSynopter();
                    mp.MyChange3DScreenBtn();
                    mp.LeftScreenDiff = -0.5f;
                }
                // Shown with two decimals, so -0.5 reads "-0.50".
                GUILayout.Label(mp.LeftScreenDiff.ToString("F2"));
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                // Each step button first switches the screen to synopter if it is in 2D, so the
                // offset always applies to a layout that uses it. Steps are 0.1 and 0.01 in either
                // direction; from -0.50, "++" then "-" gives -0.41.
                if (GUILayout.Button("--", GUILayout.Width(65f)))
                {
                    if (SBSstate.is2D())
                    {
                        SBSstate.setSynopter();
                        mp.MyChange3DScreenBtn();
                    }

                    mp.LeftScreenDiff += -0.1f;
                }
                if (GUILayout.Button("-", GUILayout.Width(65f)))
                {
                    if (SBSstate.is2D())
                    {
                        SBSstate.setSynopter();
                        mp.MyChange3DScreenBtn();
                    }

                    mp.LeftScreenDiff += -0.01f;
                }
                if (GUILayout.Button("+", GUILayout.Width(65f)))
                {
                    if (SBSstate.is2D())
                    {
                        SBSstate.setSynopter();
                        mp.MyChange3DScreenBtn();
                    }

                    mp.LeftScreenDiff += 0.01f;
                }
                if (GUILayout.Button("++", GUILayout.Width(65f)))
                {
                    if (SBSstate.is2D())
                    {
                        SBSstate.setSynopter();
                        mp.MyChange3DScreenBtn();
                    }

                    mp.LeftScreenDiff += 0.1f;
                }
                // Zeroes the offset without changing the screen layout.
                if (GUILayout.Button("RESET"))
                {
                    mp.LeftScreenDiff = 0f;
                }

                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else if (mode == 16)
        {
            if (acceptMouse)
            {
                MakeTab();

                // Page of miscellaneous actions and forwarded key codes.
                GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 180, 400, 210));
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("#8", GUILayout.ExpandWidth(true)))
                {
                    mode = 0;
                }
                if (GUILayout.Button(countdown.ToString("F0"), style, GUILayout.ExpandWidth(true)))
                {
                    acceptMouse = false;
                }
                if (GUILayout.Button("show FPS", GUILayout.ExpandWidth(true)))
                {
                    // Forwards a key code to the player and hides the menu in the same click.
                    mp.SendKey(32);
                    acceptMouse = false;
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal("box");
                if (GUILayout.Button("CameraTracking", GUILayout.ExpandWidth(true)))
                {
                    // The controller is looked up by name on each click. The flag is toggled first
                    // and then read, so the message reports the new state.
                    GameObject CC = GameObject.Find("OVRCameraController");
                    OVRCameraController OCC = CC.GetComponent<OVRCameraController>();
                    OCC.EnablePosition = !OCC.EnablePosition;
                    if (OCC.EnablePosition) mp.ShowMessage("<color=magenta>CameraTracking</color> <color=red>ON</color> ");
                    else
                        mp.ShowMessage("<color=magenta>CameraTracking</color> OFF ");
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                // Each button forwards a fixed key code through the player's SendKey.
                if (GUILayout.Button("F1", GUILayout.ExpandWidth(true)))
                {
                    mp.SendKey(112);
                }
                if (GUILayout.Button("R", GUILayout.ExpandWidth(true)))
                {
                    mp.SendKey(0x52);
                }
                if (GUILayout.Button("T", GUILayout.ExpandWidth(true)))
                {
                    mp.SendKey(0x54);
                }
                if (GUILayout.Button("F", GUILayout.ExpandWidth(true)))
                {
                    mp.SendKey(0x46);
                }

                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
    }

    /// <summary>
    /// Shared by both page-turn methods, so the 0.5-second guard applies across next and back
    /// presses alike.
    /// </summary>
    float lastPageTurnTime = 0;
    /// <summary>
    /// With wait set, calls that come less than 0.5 seconds after the last accepted turn are
    /// ignored. The increment is then clamped into the cycle: anything below 10 jumps to 10 (so 0,
    /// the help pages and -1 all lead to 10), and 16 wraps to 0. The time of the turn is stored in
    /// mp.nomoveMouse.
    /// </summary>
    public void GoNextPage(bool wait = false)
    {

        if (wait)
        {
            if (Time.time - lastPageTurnTime < 0.5)
            {
                return;
            }
            lastPageTurnTime = Time.time;
        }

        mode++;
        if (mode < 10)
        {
            mode = 10;
        }
        if (mode >= 17)
        {
            mode = 0;
        }
        mp.nomoveMouse = Time.time;
    }

    /// <summary>
    /// Mirror of GoNextPage with the same debounce. 0 steps to -1 and wraps to 16, 10 steps to 9
    /// and is mapped to 0, and 11 to 16 step down by one. Pages 2 to 4 step to the page below them,
    /// so from 2 it shows the first help image.
    /// </summary>
    public void GoBackPage(bool wait = false)
    {
        if (wait)
        {
            if (Time.time - lastPageTurnTime < 0.5)
            {
                return;
            }
            lastPageTurnTime = Time.time;
        }
        mode--;
        if (mode < 0)
        {
            mode = 16;
        }
        if (mode == 9)
        {
            mode = 0;
        }
        mp.nomoveMouse = Time.time;
    }
}
