/*
 * Runs the main menu, the input and track pickers, the ramp into a run and the after-death screen
 * with Unity's immediate-mode GUI, and keeps the in-run score display. Start builds the button
 * styles, lays out a row of square buttons from the screen width and greys out tracks whose unlock
 * score isn't met. Update turns horizontal pointer drags into a scroll offset for that row and
 * handles the back key, while OnGUI reads the static flags login, track_selection, starting,
 * returning, Move.play, Move.morte and end_death_animation to pick which row to draw. Choosing a
 * track goes through prepareTrack into start_sequence, whose coroutine ramps speed, colour, field
 * of view and music before setting Move.play. Gameplay scripts reach AddScore, manage_pre_death
 * and the static fields directly, and reach manage_death through the myself instance.
 */
using UnityEngine;
using System.Collections;
using System;
public class Menu_GUI : MonoBehaviour
{

  /// <summary>
  /// Slots 0 to 6 are button backgrounds chosen by the colour setting in Start, and slot 7 is the
  /// grey background for locked tracks, so the array needs at least eight entries.
  /// </summary>
  public Texture2D[] textures;

  #region style
  public static GUIStyle style;
  public static GUIStyle style_gray;
  public static GUIStyle mael_style;
  public static GUIStyle super2_style;
  public static GUIStyle mael2_style;

  public Font gui_font;
  /// <summary>
  /// Every font size is scaled by this ratio; a 1600-pixel-wide screen gives 2, so the base style
  /// uses size 40.
  /// </summary>
  public static float font_ratio = 0;

  #endregion style

  #region privateVars
  private String new_size;
  /// <summary>
  /// Side length of each square button: a third of the width left after four margins.
  /// </summary>
  private int larghezza_bottone_input;
  private int margine;
  private int margine_corto;

  #endregion privateVars

  #region privateMenuVars

  public static bool login;
  public static bool track_selection;
  /// <summary>
  /// Cleared while a press has moved more than 20 pixels and set back to true on release; each
  /// scrollable button handler checks it before acting.
  /// </summary>
  bool click_ok = true;

  #endregion privateMenuVars

  #region score

  private static GameObject score_menu;
  private static GameObject avviso;
  public static GameObject score;

  /// <summary>
  /// Score of the current run, raised by AddScore and capped at 5000.
  /// </summary>
  public static int punteggio;
  public static int rotazioni;
  public static int maelstrom_counter;

  #endregion score

  #region control

  /// <summary>
  /// Holds 0 for touch, 1 for tilt or 2 for mixed, set by inputToSelection; Start sets -1 when the
  /// menu opens without a run.
  /// </summary>
  public static int input_system;

  public static bool starting;
  bool returning;

  /// <summary>
  /// Set by manage_death; OnGUI draws the after-death buttons only while Move.morte and this are
  /// both true.
  /// </summary>
  public static bool end_death_animation;

  #endregion control

  #region menuanimations

  Camera player_camera;

  /// <summary>
  /// Assigned in Start so that the static manage_pre_death can read this instance's button size.
  /// </summary>
  public static Menu_GUI myself;

  /// <summary>
  /// Left x of each button slot. Start fills only the first five, so the sixth stays 0.
  /// </summary>
  float[] posizioni_base = new float[6];

  /// <summary>
  /// inizio_drag is the pointer x where the press began, drag_offset is the live movement since
  /// then, and new_pos is the committed scroll of the row; margine_sup and margine_inf bound their
  /// sum.
  /// </summary>
  float inizio_drag;
  float drag_offset;
  float margine_sup;
  float margine_inf;

  float original_menu_pos;
  float new_pos;
  float original_track_pos;
  float original_login_pos;

  /// <summary>
  /// Indexes match the five track buttons in OnGUI; Start replaces entries 2 to 4 with unlock hints
  /// when the needed score is missing.
  /// </summary>
  private string[] track_names = new string[5]
  { "practice",
			"superluminal",
			"maelstrom",
			"Hyper\n\nsuperluminal",
			"Hyper\n\nMaelstrom"
		};

  /// <summary>
  /// select_Text picks one at random; on the web it draws only from index 3 onward.
  /// </summary>
  private string[] input_tips = new string[7] {
    "Touch is highly recommended, especially at higher speeds",
    "Mixed is less intuitive then tilt, but once mastered it's better",
    "accelerometer is calibrated everytime you start a run",
    "if the game is too hard, train in the practice track",
    "if the colors disturb you, try to reduce the screen brightness",
    "speed is constantly increasing, even in the practice track",
    "You can change the menu's color in the settings"
  };



  #endregion menuanimations

  #region music

  private GameObject music_menu;

  #endregion music

  #region fade
  private GameObject fade;


  #endregion fade

  #region superluminal

  static GUITexture bar_back;
  static GUITexture bar_score;
  static GUITexture bar_best;
  static GUITexture score_base;
  /// <summary>
  /// bar_w is pixels per point, so a score of 1000 fills the bar width.
  /// </summary>
  static float bar_x;
  static float bar_y;
  static float bar_w;
  static float bar_h;

  /// <summary>
  /// SecurePlayerPrefs key of the best score for the current track and mode, chosen in
  /// start_sequence and read by active_gui_score, AddScore and manage_death.
  /// </summary>
  public static Keys whichScore;

  #endregion superluminal

  public Material mat;
  public Material mat2;


  private string rate_string;

  #region bound
  private static System.Action<bool> cm;

  private static System.Action<bool> cn;
  #endregion bound
  // Use this for initialization
  void Start()
  {
    // On the web the last after-death button offers the mobile download instead of a rating link.
    if (Global.web)
    {
      rate_string = "DOWNLOAD\n\nfor\n\nandroid";
    }
    else
    {
      rate_string = "RATE\n\nTHIS\n\nGAME";
    }
    returning = false;
    // The scene materials become the shared Global materials and get the global shader, with
    // _Power and _WhiteIndex reset every time this scene loads.
    Global.m = mat;
    Global.m2 = mat2;
    Global.m.shader = Global.shader;
    Global.m2.shader = Global.shader;
    Global.m.SetFloat("_Power", 1);
    Global.m2.SetFloat("_Power", 1);
    Global.m.SetFloat("_WhiteIndex", 0);
    Global.m2.SetFloat("_WhiteIndex", 0);
    // The child lookups must come before active_gui_score and every use of score, score_menu and
    // avviso, since those read the static references set here.
    fade = transform.FindChild("fade").gameObject;
    find_objects();
    music_menu = GameObject.Find("Social_Hub");
    active_gui_score(false);
    myself = this;
    login = false;
    starting = false;
    // Move.play still set here means PLAY AGAIN reloaded the scene; the same track restarts at
    // once with a fresh accelerometer origin and no fade.
    if (Move.play)
    {
      Move.accelerometer_origin = new Vector2(Input.acceleration.x, Input.acceleration.y);
      start_sequence(false);
    }
    else
    {
      input_system = -1;
      AudioManager.PlaySong(Songs.menu);
    }
    end_death_animation = false;

    // Layout example for a 900-pixel-wide screen: margine 30, margine_corto 15, button side (900 -
    // 120) / 3 = 260.
    font_ratio = Screen.width / 800f;

    style = new GUIStyle();
    style.fontSize = (int)(20 * font_ratio);
    style.richText = true;
    style.fontStyle = FontStyle.Bold;
    style.font = gui_font;
    style.alignment = TextAnchor.MiddleCenter;

    new_size = "<size=" + (int)(18 * font_ratio) + ">";
    margine = (Screen.width / 30);
    margine_corto = margine / 2;
    larghezza_bottone_input = (Screen.width - (margine * 4)) / 3;
    avviso.SetActive(false);
    score.guiText.fontSize = (int)(22 * font_ratio);
    score_menu.SetActive(false);
    avviso.transform.localPosition = new Vector3(0.5f, ((Screen.height - larghezza_bottone_input) / 3.2f) / Screen.height, 0);
    avviso.SetActive(false);
    avviso.guiText.fontSize = (int)(33 * font_ratio);
    punteggio = 0;
    rotazioni = 0;
    maelstrom_counter = 0;
    for (int i = 0; i < 5; i++)
    {
      // With the numbers above the slots start at 15, 290, 565, 840 and 1115.
      posizioni_base[i] = ((i + 1) * (margine_corto)) + (i * (larghezza_bottone_input));
    }
    // Continuing the example: margine_sup = 1115 + 130 - 450 = 795 and margine_inf = 450 - 130 -
    // 15 = 305, so the scroll can range from -795, which centres slot 4, to 305, which centres
    // slot 0.
    margine_sup = posizioni_base[4] + (larghezza_bottone_input / 2) - (Screen.width / 2);
    margine_inf = (Screen.width / 2) - (larghezza_bottone_input / 2) - margine_corto;
    // -565 + 450 - 130 = -245 puts slot 2 at 320, centring it; the login and track offsets centre
    // slot 1 the same way (30 in the example).
    original_menu_pos = -posizioni_base[2] + (Screen.width / 2) - (larghezza_bottone_input / 2);
    original_login_pos = -posizioni_base[1] + (Screen.width / 2) - (larghezza_bottone_input / 2);
    original_track_pos = -posizioni_base[1] + (Screen.width / 2) - (larghezza_bottone_input / 2);
    new_pos = original_menu_pos;

    // The stored colour setting picks a normal and a hover texture with matching text colours;
    // setting numbers don't equal texture indices (setting 1 uses texture 5 up and 0 down). A
    // value outside 0 to 6 leaves the style without backgrounds.
    switch (SecurePlayerPrefs.GetInt(Keys.new_color))
    {
      case 0:
        SetButtonsColor(0, 5, new Color(1, 0.7f, 0.7f), new Color(1, 1, 0.7f));
        break;
      case 5:
        SetButtonsColor(1, 2, new Color(1, 0.7f, 1), new Color(0.7f, 0.7f, 1));
        break;
      case 4:
        SetButtonsColor(2, 1, new Color(0.7f, 0.7f, 1), new Color(1, 0.7f, 1));
        break;
      case 3:
        SetButtonsColor(3, 4, new Color(0.7f, 1, 1), new Color(0.7f, 1, 0.7f));
        break;
      case 2:
        SetButtonsColor(4, 3, new Color(0.7f, 1, 0.7f), new Color(0.7f, 1, 1));
        break;
      case 1:
        SetButtonsColor(5, 0, new Color(1f, 1f, 0.7f), new Color(1f, 0.7f, 0.7f));
        break;
      case 6:
        SetButtonsColor(6, 6, new Color(0.7f, 0.7f, 0.7f), new Color(0.3f, 0.3f, 0.3f));
        break;
    }

    // Copied after the colours are set so the locked style keeps the font, size and alignment, and
    // only the background and text colour turn grey.
    style_gray = new GUIStyle(style);
    style_gray.normal.background = textures[7];
    style_gray.hover.background = textures[7];
    style_gray.normal.textColor = Color.gray;
    style_gray.hover.textColor = Color.gray;
    // GUIStyle is a class, so all three share the style object until a lock below swaps in
    // style_gray.
    mael_style = style;
    super2_style = style;
    mael2_style = style;
    // Unlock rules: best of 500 opens maelstrom, best of 750 opens hyper superluminal, best2 of
    // 750 opens hyper maelstrom. The grey buttons stay clickable, so OnGUI repeats these checks on
    // click.
    if (SecurePlayerPrefs.GetInt(Keys.best) < 500)
    {
      track_names[2] = "\nMAELSTROM\n\n\n<size=" + (int)(18 * font_ratio) + ">score 500 in\nsuperluminal\nto unlock</size>";
      mael_style = style_gray;
    }
    if (SecurePlayerPrefs.GetInt(Keys.best) < 750)
    {
      track_names[3] = "Hyper\nSuperluminal\n\n\n<size=" + (int)(18 * font_ratio) + ">score 750 in\nsuperluminal\nto unlock</size>";
      super2_style = style_gray;
      style_gray.hover.textColor = Color.gray;
    }
    if (SecurePlayerPrefs.GetInt(Keys.best2) < 750)
    {
      track_names[4] = "Hyper\nmaelstrom\n\n\n<size=" + (int)(18 * font_ratio) + ">score 750 in\nmaelstrom\nto unlock</size>";
      mael2_style = style_gray;
    }

    // Example at 800 by 480: border 2, bar_x -398, bar_y 240 - 14.4 + 2 = 227.6, bar_w 796 / 1000
    // = 0.796, bar_h 14.4 - 4 = 10.4; the background inset is one border wider on each side.
    int border = Screen.width / 400;
    bar_x = -Screen.width / 2f + border;
    bar_y = Screen.height / 2f - 3 * Screen.height / 100f + border;
    bar_w = (Screen.width - 2 * border) / 1000f;
    bar_h = 3 * Screen.height / 100f - 2 * border;
    bar_back.pixelInset = new Rect(bar_x - border, bar_y - border, Screen.width, bar_h + 2 * border);
    bar_score.color = new Color(0, 1, 0);
    bar_best.color = new Color(1, 0, 0);
    // The menu tint is applied only when not going straight into a run.
    if (!Move.play)
    {
      GetSelectedColor();
    }
  }

  /// <summary>
  /// Normal state takes textures[up] and c_up, hover takes textures[down] and c_down; the title and
  /// notice texts follow the normal colour, so find_objects must already have run.
  /// </summary>
  private void SetButtonsColor(int up, int down, Color c_up, Color c_down)
  {
    style.normal.background = textures[up];
    style.hover.background = textures[down];
    style.normal.textColor = c_up;
    style.hover.textColor = c_down;
    score_menu.guiText.color = c_up;
    avviso.guiText.color = c_up;
  }

  private static void GetSelectedColor()
  {
    // Indexed by the same setting as the switch in Start: 0 red through 6 black. A stored value
    // past 6 throws IndexOutOfRangeException.
    Color[] c = { Color.red, Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta, Color.black };
    Global.changeColor(c[SecurePlayerPrefs.GetInt(Keys.new_color)]);
  }

  // Update is called once per frame
  void Update()
  {
    // Back from the input or track picker returns to the main row and fades the title out; back
    // during a run, its start or death reloads LoadingScene, with returning set so the main row
    // isn't drawn before the load; back on the main row quits.
    if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
    {
      Ad_Mob.HideTheBanner();
      if (login || track_selection)
      {
        Move.play = false;
        login = false;
        track_selection = false;
        new_pos = original_menu_pos;
        drag_offset = 0;
        inizio_drag = Input.mousePosition.x;
        StartCoroutine("gradualFade", 0);
      }
      else if (Move.play || starting || Move.morte)
      {
        returning = true;
        Move.play = false;
        Move.morte = false;
        login = false;
        track_selection = false;
        Application.LoadLevel("LoadingScene");
      }
      else
      {
        Application.Quit();
      }
    }
    // Dragging scrolls the button rows only while no run is active.
    if (!Move.play)
    {
      if (Input.GetMouseButtonDown(0))
      {
        inizio_drag = Input.mousePosition.x;
        drag_offset = 0;
      }
      if (Input.GetMouseButton(0))
      {
        drag_offset = Input.mousePosition.x - inizio_drag;
        if (Mathf.Abs(drag_offset) > 20)
        {
          click_ok = false;
        }
        float max_left_drag;
        if (Move.morte)
        {
          max_left_drag = margine_sup;
        }
        else
        {
          max_left_drag = margine_sup;
        }
        // If the drag would push the row past a limit, new_pos is pinned at that limit and the
        // drag restarts from the current pointer, so reversing moves the row at once. Example with
        // the limits above: new_pos -700 and a drag of -200 give 900 > 795, so new_pos becomes
        // -795.
        if (-drag_offset - new_pos > max_left_drag)
        {
          new_pos = -max_left_drag;
          drag_offset = 0;
          inizio_drag = Input.mousePosition.x;
        }
        else if (drag_offset + new_pos > margine_inf)
        {
          new_pos = margine_inf;
          drag_offset = 0;
          inizio_drag = Input.mousePosition.x;
        }
      }
      if (Input.GetMouseButtonUp(0))
      {
        // Release commits the live offset into new_pos.
        new_pos = drag_offset + new_pos;
        drag_offset = 0;
        click_ok = true;
      }
    }
  }

  void OnGUI()
  {
    // Nothing is drawn during a run, while the start ramp runs, or after death until
    // end_death_animation is set. Each row is an if/else-if chain, so at most one button is
    // handled per call.
    if (!Move.play)
    {
      if (!Move.morte)
      {
        if (!starting)
        {
          if (login)
          {
            // Input buttons use the fixed original_login_pos and ignore drag, so slots 0 to 2 stay
            // put with slot 1 centred.
            if (GUI.Button(new Rect(posizioni_base[0] + original_login_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "TOUCH\n\n\n<size=" + (int)(18 * font_ratio) + ">Use only\none\nfinger.</size>", style))
            {
              AudioManager.PlayEffect(Effects.click);
              inputToSelection(0);
            }
            else if (GUI.Button(new Rect(posizioni_base[1] + original_login_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "TILT\n\n\n<size=" + (int)(18 * font_ratio) + ">rotate\nthe\ndevice.</size>", style))
            {
              AudioManager.PlayEffect(Effects.click);
              inputToSelection(1);
            }
            else if (GUI.Button(new Rect(posizioni_base[2] + original_login_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "MIXED\n\n\n<size=" + (int)(18 * font_ratio) + ">L-R : touch\nand\nU-D : rotate.</size>", style))
            {
              AudioManager.PlayEffect(Effects.click);
              inputToSelection(2);
            }
          }
          else if (track_selection)
          {
            // Track buttons scroll with the drag, starting from original_track_pos set in
            // inputToSelection.
            if (GUI.Button(new Rect(posizioni_base[0] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), track_names[0], style))
            {
              if (click_ok)
              {
                prepareTrack(TRACK.PRACTICE, false);
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[1] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), track_names[1], style))
            {
              if (click_ok)
              {
                prepareTrack(TRACK.SUPERLUMINAL, false);
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[2] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), track_names[2], mael_style))
            {
              // The unlock check is repeated because a greyed button still reports clicks.
              if (click_ok && SecurePlayerPrefs.GetInt(Keys.best) >= 500)
              {
                prepareTrack(TRACK.MAELSTROM, false);
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[3] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), track_names[3], super2_style))
            {
              if (click_ok && SecurePlayerPrefs.GetInt(Keys.best) >= 750)
              {
                prepareTrack(TRACK.SUPERLUMINAL, true);
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[4] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), track_names[4], mael2_style))
            {
              if (click_ok && SecurePlayerPrefs.GetInt(Keys.best2) >= 750)
              {
                prepareTrack(TRACK.MAELSTROM, true);
              }
            }
          }
          else if (!returning)
          {
            // order maps ABOUT, SETTINGS and PLAY to slots; on the web ABOUT moves to slot 3, the
            // row is pinned to the centre with no drag, and the two social buttons are never
            // drawn.
            int[] order;
            if (Global.web)
            {
              order = new int[] { 3, 1, 2 };
            }
            else
            {
              order = new int[] { 0, 1, 2 };
            }
            new_pos = Global.web ? original_menu_pos : new_pos;
            drag_offset = Global.web ? 0 : drag_offset;

            if (GUI.Button(new Rect(posizioni_base[order[0]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "ABOUT", style))
            {
              if (click_ok)
              {
                AudioManager.PlayEffect(Effects.click);
                Application.LoadLevel("AboutScene");
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[order[1]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "SETTINGS", style))
            {
              if (click_ok)
              {
                AudioManager.PlayEffect(Effects.click);
                Application.LoadLevel("SettingsScene");
              }
            }
            else if (GUI.Button(new Rect(posizioni_base[order[2]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "PLAY", style))
            {
              if (click_ok)
              {
                AudioManager.PlayEffect(Effects.click);
                Ad_Mob.ShowTheBanner();
                // The overlay starts transparent here and gradualFade(1) below darkens it while
                // the title fades in.
                fade.SetActive(true);
                fade.guiTexture.color = new Color(0, 0, 0, 0);
                // The stored input setting has one more option on mobile (0 asks every time), so
                // mobile values map down by one. On the web, 0 (arrows) and 1 (WASD) map straight
                // through.
                switch (SecurePlayerPrefs.GetInt(Keys.input))
                {
                  case 0:
                    if (Global.web)
                    {
                      inputToSelection(0);
                    }
                    else
                    {
                      // Mobile setting 0 opens the input picker and leaves track selection to its
                      // buttons.
                      login = true;
                      score_menu.guiText.text = select_Text(false);
                    }
                    break;
                  case 1:
                    if (Global.web)
                    {
                      inputToSelection(1);
                    }
                    else
                    {
                      inputToSelection(0);
                    }
                    break;
                  case 2:
                    inputToSelection(1);
                    break;
                  case 3:
                    inputToSelection(2);
                    break;
                }
                StartCoroutine("gradualFade", 1);
              }
            }
            else if (!Global.web)
            {
              if (GUI.Button(new Rect(posizioni_base[3] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "ACHIEVEMENTS", style))
              {
                if (click_ok)
                {
                  AudioManager.PlayEffect(Effects.click);
                  Social.ShowAchievementsUI();
                }
              }
              else if (GUI.Button(new Rect(posizioni_base[4] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "LEADERBOARD", style))
              {
                if (click_ok)
                {
                  AudioManager.PlayEffect(Effects.click);
                  // The best scores for both main tracks are reported in turn; the leaderboard
                  // opens only if both reports succeed, and either failure shows a toast.
                  Social.ReportScore(SecurePlayerPrefs.GetInt(Keys.best), "YOUR_LEADERBOARD_ID_1", (bool success) =>
                  {
                    if (success)
                    {
                      Social.ReportScore(SecurePlayerPrefs.GetInt(Keys.best2), "YOUR_LEADERBOARD_ID_2", (bool success2) =>
                      {
                        if (success2)
                        {
                          Social.ShowLeaderboardUI();
                        }
                        else
                        {
                          GestoreAndroid.Toast("The leaderboard is not currently available", true);
                        }
                      });
                    }
                    else
                    {
                      GestoreAndroid.Toast("The leaderboard is not currently available", true);
                    }
                  });
                }
              }
            }
          }
        }
      }
      else if (end_death_animation)
      {
        // On the web the -1 slots are never read: the !Global.web test short-circuits before the
        // EXIT and SHARE rectangles are built, leaving RETURN, PLAY AGAIN and the last button in
        // slots 1, 2 and 3.
        int[] order = null;
        if (Global.web)
        {
          order = new int[] { -1, 1, 2, -1, 3, -1 };
        }
        else
        {
          order = new int[] { 0, 1, 2, 3, 4, 5 };
        }
        new_pos = Global.web ? original_menu_pos : new_pos;
        drag_offset = Global.web ? 0 : drag_offset;
        if (!Global.web && GUI.Button(new Rect(posizioni_base[order[0]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "EXIT", style))
        {
          if (click_ok)
          {
            Application.Quit();
          }
        }
        else if (GUI.Button(new Rect(posizioni_base[order[1]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "RETURN\n\nTO THE\n\nMENU", style))
        {
          if (click_ok)
          {
						Ad_Mob.HideTheBanner();
						AudioManager.PlayEffect(Effects.click);
            // Clearing the track and Move.play makes the reloaded scene open on the menu.
            Global.current_track = TRACK.NONE;
            Move.play = false;
            Application.LoadLevel("LoadingScene");
          }
        }
        else if (GUI.Button(new Rect(posizioni_base[order[2]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "PLAY\n\nAGAIN", style))
        {
          if (click_ok)
          {
						Ad_Mob.HideTheBanner();
						AudioManager.PlayEffect(Effects.click);
            // Move.play set before the reload makes Start go straight into start_sequence with the
            // same track.
            Move.play = true;
            Application.LoadLevel("LoadingScene");
          }
        }
        else if (!Global.web && GUI.Button(new Rect(posizioni_base[order[3]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), "SHARE\n\nON\n\nFACEBOOK", style))
        {
          if (click_ok)
          {
            AudioManager.PlayEffect(Effects.click);
            Facebook_Script.StandardPost();
          }
        }
        else if (GUI.Button(new Rect(posizioni_base[order[4]] + drag_offset + new_pos, Screen.height / 2 - larghezza_bottone_input / 2, larghezza_bottone_input, larghezza_bottone_input), rate_string, style))
        {
          if (click_ok)
          {
            AudioManager.PlayEffect(Effects.click);
            if (Global.web)
            {
              Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=com.lannodor.deathrun3d','_top')");
            }
            else
            {
              Application.OpenURL("https://play.google.com/store/apps/details?id=com.lannodor.deathrun3d");
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stores the input choice, switches from the input picker to the track picker with slot 1
  /// centred, and swaps the title to the track prompt.
  /// </summary>
  private void inputToSelection(int i)
  {
    Ad_Mob.ShowTheBanner();
    new_pos = original_track_pos;
    input_system = i;
    login = false;
    track_selection = true;
    score_menu.guiText.text = select_Text(true);
  }

  private string select_Text(bool t)
  {
    // At font_ratio 1 the tip is wrapped in size 15; Random.Range with an int max is exclusive, so
    // indices run from r to 6.
    int r = Global.web ? 3 : 0;
    return (t ? "SELECT TRACK" : "SELECT INPUT") + "<size=" + (int)(15 * font_ratio) + ">\n\n\nTip: " + input_tips[UnityEngine.Random.Range(r, input_tips.Length)] + "</size>";
  }

  /// <summary>
  /// Accelerometer origin, hyper flag and track are all set before start_sequence, which reads the
  /// track and mode to pick score key, colour and speed.
  /// </summary>
  private void prepareTrack(TRACK c, bool hyper)
  {
    AudioManager.PlayEffect(Effects.click);
    track_selection = false;
    adaptAccelerometer();
    StartCoroutine("gradualFade", 0);
    Ad_Mob.HideTheBanner();
    Global.hyper_mode = hyper;
    Global.current_track = c;
    start_sequence(true);
  }
  /// <summary>
  /// Tilt takes both axes as its zero point, mixed only the vertical axis since horizontal comes
  /// from touch, and touch leaves the origin unchanged.
  /// </summary>
  private void adaptAccelerometer()
  {
    if (input_system == 1)
    {
      Move.accelerometer_origin = new Vector2(Input.acceleration.x, Input.acceleration.y);
    }
    else if (input_system == 2)
    {
      Move.accelerometer_origin = new Vector2(0, Input.acceleration.y);
    }
  }

  /// <summary>
  /// Hides the in-run score and moves the enlarged title near the top. Example at 480 high with a
  /// 260 button: 1 - (220 / 3.2) / 480 = 1 - 0.143, about 0.857, mirroring the notice at 0.143 set
  /// in Start.
  /// </summary>
  public static void manage_pre_death()
  {
    active_gui_score(false);
    score_menu.guiText.fontSize = (int)(33 * font_ratio);
    score_menu.transform.localPosition = new Vector3(0.5f, 1f - ((Screen.height - myself.larghezza_bottone_input) / 3.2f) / Screen.height, 0);
    AudioManager.StopSong();
    AudioManager.PlayEffect(Effects.death);
  }

  /// <summary>
  /// Resets the scroll to centre slot 2 and shows the title and notice at full opacity. NEW RECORD
  /// appears only when punteggio strictly exceeds the stored best; a tie shows BEST. Tracks other
  /// than the three named leave both texts as they were.
  /// </summary>
  public void manage_death()
  {
    end_death_animation = true;
    new_pos = original_menu_pos;
    drag_offset = 0;
    inizio_drag = Input.mousePosition.x;
    avviso.SetActive(true);
    score_menu.SetActive(true);
    Color temp = score_menu.guiText.color;
    score_menu.guiText.color = new Color(temp.r, temp.g, temp.b, 1);
    if (Global.current_track == TRACK.SUPERLUMINAL || Global.current_track == TRACK.MAELSTROM)
    {
      if (punteggio > SecurePlayerPrefs.GetInt(whichScore))
      {
        avviso.guiText.text = "NEW RECORD";
      }
      else
      {
        avviso.guiText.text = "BEST: " + SecurePlayerPrefs.GetInt(whichScore);
      }
      score_menu.guiText.text = "SCORE: " + punteggio;
    }
    else if (Global.current_track == TRACK.PRACTICE)
    {
      score_menu.guiText.text = "PRACTICE SESSION";
      avviso.guiText.text = "COMPLETED";
    }
  }

  public static void AddScore()
  {
    if (Global.current_track != TRACK.PRACTICE)
    {

      // 4999 becomes 5000 and 5000 stays 5000.
      punteggio = punteggio >= 5000 ? 5000 : punteggio + 1;
      if (SecurePlayerPrefs.GetInt(Keys.bar) == 0)
      {
        // In bar mode the bar turns red, matching the best bar, when the score equals the stored
        // best and yellow at 1000; its width is bar_w times the score, so 500 points cover half
        // the width.
        if (punteggio == SecurePlayerPrefs.GetInt(whichScore))
        {
          bar_score.color = new Color(1, 0, 0);
        }
        if (punteggio == 1000)
        {
          bar_score.color = new Color(1, 1, 0);
        }
        bar_score.pixelInset = new Rect(bar_x, bar_y, bar_w * punteggio, bar_h);
      }
      else if (SecurePlayerPrefs.GetInt(Keys.bar) == 1)
      {
        // In text mode the Best line shows the current score once it equals or passes the stored
        // best.
        if (punteggio < SecurePlayerPrefs.GetInt(whichScore))
        {
          score.guiText.text = "Score: " + punteggio + "\nBest: " + SecurePlayerPrefs.GetInt(whichScore);
        }
        else
        {
          score.guiText.text = "Score: " + punteggio + "\nBest: " + punteggio;
        }
      }

    }
  }

  /// <summary>
  /// Adapts the tunnel, resets Ring.counter and sets whichScore before active_gui_score, which
  /// reads that key to size the best bar. Target tint is red for superluminal, random for
  /// maelstrom, cyan for practice and black otherwise.
  /// </summary>
  public void start_sequence(bool fade)
  {
    Global.tunnel.gameObject.GetComponent<Tunnel>().adaptToTheTrack();
    starting = true;
    Ring.counter = 0;
    Color target = Color.black;
    if (Global.current_track == TRACK.SUPERLUMINAL)
    {
      whichScore = Global.hyper_mode ? Keys.hyper_best : Keys.best;
      target = Color.red;
      active_gui_score(true);
    }
    else if (Global.current_track == TRACK.MAELSTROM)
    {
      whichScore = Global.hyper_mode ? Keys.hyper_best2 : Keys.best2;
      active_gui_score(true);
      target = TunnelRotation.randomColor();
    }
    else if (Global.current_track == TRACK.PRACTICE)
    {
      active_gui_score(false);
      target = Color.cyan;
    }
    new_pos = original_menu_pos;
    StartCoroutine(start_sequence_coroutine(fade, target));
  }

  /// <summary>
  /// total grows by twice the frame time, so the ramp lasts about half a second: speed from 5 to
  /// the track speed, field of view from 60 to the track value, tint from the current colour to
  /// target, and song volume down to 0. Without fade temp_volume stays 0, so volume is held at 0.
  /// </summary>
  IEnumerator start_sequence_coroutine(bool fade, Color target)
  {
    Color original = Global.m2.color;
    float temp_volume = 0;
    if (fade)
    {
      temp_volume = AudioManager.GetSongVolume();
    }
    int starting_speed = 0;
    int starting_fov = 0;
    // Starting speed and field of view depend on hyper mode and, for speed, on web versus mobile;
    // other tracks keep 0 for both.
    if (Global.current_track == TRACK.SUPERLUMINAL || Global.current_track == TRACK.MAELSTROM)
    {
      if (Global.hyper_mode)
      {
        starting_speed = Global.web ? 105 : 80;
        starting_fov = 130;
      }
      else
      {
        starting_speed = Global.web ? 85 : 67;
        starting_fov = 100;
      }
    }
    else if (Global.current_track == TRACK.PRACTICE)
    {
      starting_speed = Global.web ? 45 : 45;
      starting_fov = 85;
    }
    float total = 0;
    do
    {
      total += Time.deltaTime * 2;
      if (total > 1)
      {
        total = 1;
      }
      Move.speed = Mathf.Lerp(5, starting_speed, total);
      Global.changeFullColor(Color.Lerp(original, target, total));
      player_camera.fieldOfView = Mathf.Lerp(60, starting_fov, total);
      AudioManager.SetSongVolume(Mathf.Lerp(temp_volume, 0, total));
      yield return new WaitForSeconds(0.017f * Time.deltaTime);
    } while (total < 1);
    switch (Global.current_track)
    {
      case TRACK.PRACTICE:
        AudioManager.PlaySong(Songs.practice);
        break;
      case TRACK.MAELSTROM:
        AudioManager.PlaySong(Songs.maelstrom);
        break;
      case TRACK.SUPERLUMINAL:
        AudioManager.PlaySong(Songs.superluminal);
        break;
    }
    // The track song starts only after the ramp, and Move.play is set before starting is cleared,
    // so OnGUI never shows the menu row in between.
    music_menu.audio.volume = 1f;
    Move.play = true;
    starting = false;
  }

  /// <summary>
  /// Bar setting 0 shows the three bars, 1 shows the score text with its backing, any other value
  /// hides all; when showing, whichScore must already be set.
  /// </summary>
  private static void active_gui_score(bool b)
  {
    if (SecurePlayerPrefs.GetInt(Keys.bar) == 0)
    {
      bar_score.gameObject.SetActive(b);
      bar_best.gameObject.SetActive(b);
      bar_back.gameObject.SetActive(b);
      score.SetActive(false);
      score_base.gameObject.SetActive(false);
      if (b)
      {
        bar_best.pixelInset = new Rect(bar_x, bar_y, bar_w * SecurePlayerPrefs.GetInt(whichScore), bar_h);
        bar_score.pixelInset = new Rect(bar_x, bar_y, 0, bar_h);
      }
    }
    else if (SecurePlayerPrefs.GetInt(Keys.bar) == 1)
    {
      score.SetActive(b);
      score_base.gameObject.SetActive(b);
      bar_score.gameObject.SetActive(false);
      bar_best.gameObject.SetActive(false);
      bar_back.gameObject.SetActive(false);
      if (b)
      {
        score.guiText.text = "Score: 0" + "\nBest: " + SecurePlayerPrefs.GetInt(whichScore);
      }
      score_base.gameObject.SetActive(b);
      score_base.gameObject.transform.localScale = new Vector3(0.2f, 0.11111111f, 1);
      score_base.gameObject.transform.position = new Vector3(0.1f, 0.9444444f, 1);
      score.gameObject.transform.position = new Vector3(0, 0.9444444f, 2);
    }
    else
    {
      score.SetActive(false);
      score_base.gameObject.SetActive(false);
      bar_score.gameObject.SetActive(false);
      bar_best.gameObject.SetActive(false);
      bar_back.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Each lookup uses a fixed child or object name; if one is missing, FindChild returns null and
  /// the property access throws NullReferenceException.
  /// </summary>
  private void find_objects()
  {
    bar_back = transform.FindChild("bar_back").guiTexture;
    bar_score = transform.FindChild("bar_score").guiTexture;
    bar_best = transform.FindChild("bar_best").guiTexture;
    player_camera = GameObject.Find("Main Camera").camera;
    score_base = transform.FindChild("Score_base").guiTexture;
    score = transform.FindChild("Score").gameObject;
    score_menu = transform.FindChild("ScoreMenu").gameObject;
    avviso = transform.FindChild("Avviso").gameObject;
  }

  /// <summary>
  /// dir 1 fades the title from transparent to opaque and the overlay from alpha 0 to 0.5; dir 0
  /// reverses both and then hides the title. tot grows five times the frame time, so the fade takes
  /// about 0.2 seconds.
  /// </summary>
  IEnumerator gradualFade(int dir)
  {
    float f = dir / 2f;
    score_menu.SetActive(true);
    score_menu.transform.position = new Vector3(0.5f, 0.87f, 1f);
    score_menu.guiText.fontSize = (int)(40 * font_ratio);
    Color temp = score_menu.guiText.color;
    Color original = new Color(temp.r, temp.g, temp.b, 1 - dir);
    Color target = new Color(temp.r, temp.g, temp.b, dir);
    Color originalf = new Color(0, 0, 0, 0.5f - f);
    Color targetf = new Color(0, 0, 0, f);

    float tot = 0;
    do
    {
      tot += Time.deltaTime * 5;
      if (tot > 1)
      {
        tot = 1;
      }
      fade.guiTexture.color = Color.Lerp(originalf, targetf, tot);
      score_menu.guiText.color = Color.Lerp(original, target, tot);
      yield return new WaitForSeconds(0.017f * Time.deltaTime);
    } while (tot < 1);
    if (dir == 0)
    {
      score_menu.SetActive(false);
    }
  }
}
