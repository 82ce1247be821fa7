/*
 * Drives the settings screen. Start reads saved values from SecurePlayerPrefs and lays out four
 * label/toggle rows. Update turns taps in the right-hand column into a step through each setting's
 * values, keeping each change in memory with SetInt. getBack hides the rows, persists everything
 * with WriteChannel and sets loading, so the next Update loads GameScene. Text sizes come from
 * rich-text size tags scaled to the screen width, and colora gives every label the same tint.
 */
using UnityEngine;

public class Settings_GUI : MonoBehaviour {
	
	GUIText title , option_1 , option_2 , option_3 , option_0 ;
	GUIText toggle_1 , toggle_2 , toggle_3 ,toggle_0 ;
	GUIText back ;
	
	string small_string , large_string ;
	
	/// <summary>
	/// Screen width divided by 500, so text sizes scale with the display; at a width of 1000, a
	/// base size of 20 becomes 40.
	/// </summary>
	float font_ratio ;
	
	bool volume_status ;
	
	/// <summary>
	/// Set by getBack; once true, Update stops reading input and loads GameScene instead.
	/// </summary>
	bool loading = false;
	/// <summary>
	/// True while the displayed menu colour is one the best score has not unlocked; getBack then
	/// saves colour 0 in its place.
	/// </summary>
	bool locked = false ;
	
	int best , colore , input , bar ;
    
	string[] input_string  ;
	
	/// <summary>
	/// Indexed by colour number 0 to 6; index 7 is shown only for a locked choice.
	/// </summary>
	string[] color_string = {
         "RED" ,
         "YELLOW" , 
         "GREEN" , 
         "CYAN" , 
         "BLUE" , 
         "MAGENTA" ,
		 "DARK" ,
         "LOCKED"
    } ;
    
    /// <summary>
    /// Parallel to color_string; the last, grey entry tints the screen while the choice is locked.
    /// </summary>
    Color[] colori = {
        new Color(1f , 0.40f , 0.40f) ,
        new Color(1f , 1f , 0.50f) ,
        new Color(0.50f , 1f , 0.50f) ,
        new Color(0.50f , 1f , 1f) ,
        new Color(0.50f , 0.5f , 1f) ,
        new Color(1f , 0.5f , 1f) ,
        new Color(1f, 1f, 1f) ,
        new Color(0.6f , 0.6f , 0.6f)
    };
	
	void Start () {
		// The web build offers two keyboard schemes and other builds four options; the stored
		// input value indexes this array, so the wrap in Update must match its length.
		if(!Global.web) {
			 input_string = new string[] {
				"NONE" , 
            	"TOUCH" , 
            	"TILT" ,
				"MIXED" 
		 	}  ;
		} else {
			input_string = new string[] {
				"ARROWS" , 
            	"WASD" , 
			}  ;
		}
	
		loading = false;
		locked = false ;
        // Must be set before the getString calls just below, since getString reads it.
        font_ratio = Screen.width / 500f ;
		
		small_string = getString(20) ;
		large_string = getString(40) ;
		
		// Any nonzero stored volume counts as on.
		if(SecurePlayerPrefs.GetInt(Keys.volume) == 0) {
			volume_status = false;
		} else {
			volume_status = true;
		}
		
		colore = SecurePlayerPrefs.GetInt(Keys.new_color) ;
        best = SecurePlayerPrefs.GetInt(Keys.best) ;
		input = SecurePlayerPrefs.GetInt(Keys.input) ;
		bar = SecurePlayerPrefs.GetInt(Keys.bar) ;
		
		title = GameObject.Find("Title").guiText;
		title.richText = true ;
		title.text = large_string + " SETTINGS</size>" ;
		title.gameObject.transform.position = new Vector2(0.5f ,  1f);
		
		back = GameObject.Find("Back").guiText ;
		back.richText = true ;
		back.text = large_string + " BACK </size>" ;
		back.gameObject.transform.position = new Vector2(0f ,  0.12f);
		
		option_0 = GameObject.Find("Option_0").guiText;
		option_0.gameObject.transform.position = new Vector2(0f ,  0.74f);
		option_0.richText = true ;
		option_0.text = small_string + "  SCORE</size>" ;
		
		option_1 = GameObject.Find("Option_1").guiText;
		option_1.gameObject.transform.position = new Vector2(0f ,  0.6f);
		option_1.richText = true ;
		option_1.text = small_string + "  VOLUME</size>" ;
		
		option_2 = GameObject.Find("Option_2").guiText;
		option_2.gameObject.transform.position = new Vector2(0f ,  0.46f);
		option_2.richText = true ;
		option_2.text = small_string + "  MENU COLOR</size>" ;
		
		option_3 = GameObject.Find("Option_3").guiText;
		option_3.gameObject.transform.position = new Vector2(0f ,  0.32f);
		option_3.richText = true ;
		option_3.text = small_string + "  DEFAULT INPUT</size>" ;
		
		toggle_0 = GameObject.Find("Toggle_0").guiText;
		toggle_0.gameObject.transform.position = new Vector2(0.97f ,  0.74f);
		toggle_0.richText = true ;
		// Values outside 0 to 2 match no case and leave the toggle text as it was in the scene.
		switch(bar) {
			case 0: toggle_0.text = small_string + "< GRAPHIC >  </size>"; break ;
			case 1: toggle_0.text = small_string + "< NUMERIC >  </size>"; break ;
			case 2: toggle_0.text = small_string + "< NONE >  </size>"; break ;
		}
		
		toggle_1 = GameObject.Find("Toggle_1").guiText;
		toggle_1.gameObject.transform.position = new Vector2(0.97f ,  0.6f);
		toggle_1.richText = true ;
		if(volume_status) {
			toggle_1.text = small_string + "< ON >  </size>" ;
		} else {
			toggle_1.text = small_string + "< OFF >  </size>" ;
		}
		
		toggle_2 = GameObject.Find("Toggle_2").guiText;
		toggle_2.gameObject.transform.position = new Vector2(0.97f ,  0.46f);
		toggle_2.richText = true ;
		// Uses the stored colour directly; the lock check runs only when the colour is changed in
		// Update.
		toggle_2.text = small_string + "< " + color_string[colore] + " >  </size>" ;
		
		
		toggle_3 = GameObject.Find("Toggle_3").guiText;
		toggle_3.gameObject.transform.position = new Vector2(0.97f ,  0.32f);
		toggle_3.richText = true ;
		toggle_3.text = small_string + "< " + input_string[input] + " ></size>" ;
		
		colora(colori[colore]) ;
	}

	// Update is called once per frame
	void Update () {
		if(!loading) {
            // Escape or Backspace leaves the screen; the return skips the tap checks for this
            // frame.
            if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace) ) {
                getBack();
                return ;
            }
			
			if(Input.GetMouseButtonUp(0)) {
				// The bottom-left corner, under 30% of the width and 20% of the height, acts as
				// the Back button.
				if(Input.mousePosition.x < Screen.width * 0.3f) {
					if(Input.mousePosition.y < Screen.height * 0.2f) {
						AudioManager.PlayEffect(Effects.click);
						getBack() ;
						return ;
					}
				}
			
            	// Tap bands are screen-height fractions matching the rows at 0.74, 0.6, 0.46 and
            	// 0.32; neighbouring bands meet without overlapping, so one tap changes one setting.
            	if(Input.mousePosition.x > Screen.width * 0.7f) {
					if(Input.mousePosition.y < Screen.height * 0.8f) {
						if(Input.mousePosition.y > Screen.height * 0.65f) {	
							AudioManager.PlayEffect(Effects.click);
							
							// Cycles GRAPHIC, NUMERIC, NONE and back to GRAPHIC, keeping the
							// field, the stored value and the text in step.
							if(bar == 0) {
								SecurePlayerPrefs.SetInt(Keys.bar , 1) ;
                                bar = 1 ;
								toggle_0.text = small_string + "< NUMERIC >  </size>" ;
							} else if(bar == 1) {
								SecurePlayerPrefs.SetInt(Keys.bar , 2);
                                bar = 2 ;
								toggle_0.text = small_string +"< NONE >  </size>" ;
							} else {
								SecurePlayerPrefs.SetInt(Keys.bar ,  0) ;
                                bar = 0 ;
								toggle_0.text = small_string + "< GRAPHIC >  </size>" ;
							}
						}
					}
				}
				
				if(Input.mousePosition.x > Screen.width * 0.7f) {
					if(Input.mousePosition.y < Screen.height * 0.65f) {
						if(Input.mousePosition.y > Screen.height * 0.51f) {
							AudioManager.PlayEffect(Effects.click);
                        	// Turning sound on starts the menu song at once; turning it off stops
                        	// the song before storing 0.
                        	if(!volume_status) {
                        		SecurePlayerPrefs.SetInt(Keys.volume , 1) ;
                        		volume_status = true ;
                            	toggle_1.text = small_string + "< ON >  </size>" ;
								AudioManager.PlaySong(Songs.menu);
                        } else {
							AudioManager.StopSong();
                        	SecurePlayerPrefs.SetInt(Keys.volume , 0) ;
                        	volume_status = false;
                            toggle_1.text = small_string + "< OFF >  </size>" ;
                        }
		                }
					}
				}
				
				if(Input.mousePosition.x > Screen.width * 0.7f) {
					if(Input.mousePosition.y < Screen.height * 0.51f) {
						if(Input.mousePosition.y > Screen.height * 0.37) {
							AudioManager.PlayEffect(Effects.click);
							
							int colore_mostrato = 0 ;
							// Cycles through 0 to 6 and is stored even when locked, so that
							// getBack's lock check can replace it.
							colore++ ;
							colore = colore % 7 ;
							SecurePlayerPrefs.SetInt(Keys.new_color , colore) ;
							
							// Each colour needs a best score of 150 times its index: with best
							// 320, colour 2 (needs 300) is shown, while colour 3 (needs 450) shows
							// LOCKED in grey.
							if(best >= 150 * colore) {
								colore_mostrato = colore ;
								locked = false;
							} else {
								colore_mostrato = 7 ;
								locked = true;
							}
								
							toggle_2.text = small_string + "< " + color_string[colore_mostrato] + " >  </size>" ;
								
							colora(colori[colore_mostrato]) ;
						}
					}
				}
				
				if(Input.mousePosition.x > Screen.width * 0.7f) {
					if(Input.mousePosition.y < Screen.height * 0.37f) {
						if(Input.mousePosition.y > Screen.height * 0.23f) {
							AudioManager.PlayEffect(Effects.click);
							
							// Wraps at 2 on web and at 4 elsewhere, matching input_string's
							// length; for example, 3 becomes 0 outside the web build.
							input = ( Global.web ? (input + 1) % 2 :  (input + 1) % 4 ) ;
							SecurePlayerPrefs.SetInt(Keys.input , input) ;
							toggle_3.text = small_string + "< " + input_string[input] + " ></size>" ;
						}
					}
				}
			}
		} else {
			// Reached on the frame after getBack, so the LOADING text is drawn for at least one
			// frame before the scene changes.
			Application.LoadLevel("GameScene");
		}
	}

    void colora(Color c) {
        option_1.color = c ;
       	option_2.color = c ;
		option_3.color = c ;
		option_0.color = c ;
		toggle_1.color = c ;
		toggle_2.color = c ;
		toggle_3.color = c ;
		toggle_0.color = c ;
		title.color = c ;
		back.color = c ;
    }

    /// <summary>
    /// Hides every row, turns the title into a centred LOADING message and flushes all settings to
    /// storage; the next Update loads the scene itself.
    /// </summary>
    void getBack() {
		loading = true;
		
		toggle_0.gameObject.SetActive(false);
		option_0.gameObject.SetActive(false);
		toggle_1.gameObject.SetActive(false);
        toggle_2.gameObject.SetActive(false);
        toggle_3.gameObject.SetActive(false);
        option_1.gameObject.SetActive(false);
        option_2.gameObject.SetActive(false);
        option_3.gameObject.SetActive(false) ;
        back.gameObject.SetActive(false) ;
        
		title.text = large_string + "LOADING...</size>" ;
        title.gameObject.transform.position = new Vector2(0.5f , 0.57f) ;
		title.anchor = TextAnchor.MiddleCenter;
		title.alignment = TextAlignment.Center;
		// A locked colour is not kept: colour 0 is saved in its place before the write.
		if(locked) {
			SecurePlayerPrefs.SetInt(Keys.new_color , 0) ;
		}
		// This is the only place in this screen that persists the values set with SetInt.
		SecurePlayerPrefs.WriteChannel() ;
	}

	string getString(int i) {
		// Opens a rich-text size tag that callers close with </size>; the cast truncates, so a
		// font_ratio of 1.28 and i of 20 give <size=25>.
		return "<size=" + (int) (font_ratio * i) + ">";
	}
}
