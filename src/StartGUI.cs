/*
 * Drives a touch-based start menu. Update passes pointer state from TouchDetect to DoGUI2, which
 * hit-tests the latest pointer position against GUITexture buttons in the menu that the Menu field
 * names. SetGUIMenu changes menus by activating the whole Menus tree and then hiding every menu
 * but the chosen one, rebuilding medal and lock markers for the level lists as it goes. Choices
 * are stored in PlayerPrefs before scene 1 is loaded. SlideMenu drags and flings the Sliders strip
 * horizontally with clamping and decaying inertia. A code prompt, driven by the Unlock31
 * preference, is answered through DoGUIU31 and a text field drawn in OnGUI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartGUI : MonoBehaviour {
	private string copyright = "copyright© 2011 Sam Example";
	/// <summary>
	/// h and w cache the screen size at Start, and w turns pixel drags into world units in
	/// SlideMenu. Menu holds the menu on screen: 0 main, 1 free level list, 2 build list, 3
	/// options, 4 free/pro choice, 5 unlock-all prompt, 6 pro level list. tMenu keeps the menu to
	/// return to when menu 5 closes.
	/// </summary>
	public int h, w, Menu, tMenu;
	/// <summary>
	/// Set by TouchDetect. touchDown is true only on the first frame of a press, touchDown2 for as
	/// long as the press lasts, touchUp on the first frame after release, and touchTap on that
	/// release frame when the press was short and nearly still.
	/// </summary>
	public bool touchDown,touchDown2,touchUp,touchTap,xperiaTap;
	/// <summary>
	/// touchTime and touchPos record when and where the current press began; touchLPos is the
	/// latest pointer position, and every hit test uses it.
	/// </summary>
	public float touchTime;
	public Vector2 touchPos, touchLPos;
    public Touch touch1;
	/// <summary>
	/// X of the Sliders strip when the drag began. The drag offset is applied to this start value
	/// rather than to the current position, so movement does not pile up from frame to frame.
	/// </summary>
	public float slidePos;
	/// <summary>
	/// sliderNumber counts the Slider1, Slider2 and later objects scanned for the free list, and it
	/// also sets the scroll limit. sliderNumberPro does the same job when markers are built for the
	/// pro list.
	/// </summary>
	public int sliderNumber=2,sliderNumberPro=1;
	/// <summary>
	/// Free-list levels numbered above maxLevel are locked unless they already hold a medal or the
	/// SoundX check passes.
	/// </summary>
	public int maxLevel=40, maxLevelPro=10;
	public int lfPosx, lfPosx2;
	public float lfTime, lfTime2;
	
	/// <summary>
	/// Fling speed in pixels per second. It is an int, so the repeated decay in SlideMenu truncates
	/// it down to zero.
	/// </summary>
	public int scrollVelocity;
	public float timeTouchPhaseEnded;
	public float inertiaDuration = 0.5f;
	/// <summary>
	/// Raised by the Enter Code button; while it is true, OnGUI draws the code text field.
	/// </summary>
	private bool textBoxOn = false;
	private string textToChange = string.Empty;
	/// <summary>
	/// Stays false for the first half second of Start. Until then Update does not call TouchDetect,
	/// except while the Unlock31 prompt is open.
	/// </summary>
	public bool smallDelay;

	/// <summary>
	/// Texture put onto the Loading overlay when Download is chosen.
	/// </summary>
	public Texture Loading;
    public float backDelay;

	/// <summary>
	/// Runs as a coroutine. Touch handling is held off until smallDelay is set, so a touch still
	/// down from the previous scene does not count as a tap in the first half second.
	/// </summary>
	public virtual IEnumerator  Start (){
		// Screen size is read only once here, so the scroll math assumes it stays the same while
		// the scene runs.
		h=Screen.height;
		w=Screen.width;
		// Every visit starts in free mode; the Pro button in menu 4 later switches ModeP to 2.
		PlayerPrefs.SetInt("ModeP",1);		
		Menu=0;
		SetGUIMenu(0); 
		// A value of 1 means the code prompt was open. Clearing it stops the prompt from taking
		// over input when the menu is opened again, and the unlocked value 30 is left as it is.
		if (PlayerPrefs.GetInt("Unlock31")==1) PlayerPrefs.SetInt("Unlock31",0);
		yield return new WaitForSeconds(0.5f);
		smallDelay=true;
		// The options toggle only flips HideZ when it is 1 or 2. Any other stored value, including
		// an unset 0, therefore becomes 1, which shows as on.
		if (PlayerPrefs.GetInt("HideZ")!=1 && PlayerPrefs.GetInt("HideZ")!=2) PlayerPrefs.SetInt("HideZ",1);
	}
	public virtual void  Update (){		
		if (smallDelay)TouchDetect();		
		// While the code prompt is open (Unlock31 is 1), taps go to DoGUIU31 on the frame the
		// button goes down. TouchDetect runs first, so touchLPos already holds this frame's
		// pointer.
		if (PlayerPrefs.GetInt("Unlock31")==1){
			TouchDetect();
			if (Input.GetMouseButtonDown(0) || Input2.mBPress) DoGUIU31();
		}
		else	
		if (touchTap || xperiaTap || Input2.mBPress && Menu ==5){
			DoGUI2();
			xperiaTap = false;			
		}
		else		
		if (Input.GetKeyDown("joystick button 3") || Input2.mBPress)
			if (Menu==0)
				Application.Quit();
			else SetGUIMenu(0);
		// Runs every frame in the level lists, not only while touching, so the fling keeps gliding
		// after release.
		if (Menu ==1 || Menu == 6)SlideMenu();
	}
	
	public virtual void  DoGUIU31 (){
		Vector2 t2;
		t2=touchLPos;
		// Get Code opens an external web page and leaves the prompt open.
		if (GameObject.Find ("Get Code").guiTexture.HitTest(t2)) 
			Application.OpenURL("http://social.example/bikegame");	
		// Only raises textBoxOn; the entered text is checked in OnGUI.
		if (GameObject.Find ("Enter Code").guiTexture.HitTest(t2)) 
			textBoxOn = true;						
		if (GameObject.Find ("Cancel").guiTexture.HitTest(t2) || Input2.mBPress) {
			PlayerPrefs.SetInt("Unlock31",0);
			GameObject.Find ("Unlock31").SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, and each pass redraws the field and compares its text
	/// while textBoxOn holds.
	/// </summary>
	public virtual void  OnGUI (){		
		if (textBoxOn){
			// The field is centred and covers half the screen each way. For example, on 800x480 it
			// is a 400x240 box at (200,120). It accepts at most 6 characters.
			textToChange = GUI.TextField(new Rect(Screen.width/4, Screen.height/4,
					Screen.width/2, Screen.height/2), textToChange, 6);		
			// Either accepted spelling stores 30 in Unlock31. DoGUI2 lets level 31 start only at
			// that value, and Unlock31() will not reopen the prompt once the value is 2 or more.
			if (textToChange=="Gnar31" || textToChange=="gnar31"){
				textBoxOn = false;
				PlayerPrefs.SetInt("Unlock31",30);
				GameObject.Find ("Unlock31").SetActiveRecursively(false);	
			}
		}		
	}
	
	/// <summary>
	/// Moves the Sliders strip horizontally. A new press records where the strip started, and
	/// dragging offsets it by the pointer's travel as a fraction of screen width. On release, a
	/// swipe of 20 px or more becomes a velocity that decays each frame. Every move is clamped
	/// between 0.1 on the right and -0.75 per extra slider minus 0.1 on the left.
	/// </summary>
	public virtual void  SlideMenu (){
		
		float moveDistance;
        Vector3 targPos;
		float targX;
		// First frame of a press: remember where the strip and the pointer started.
		if (touchDown){
			slidePos= GameObject.Find("Sliders").transform.position.x;			
			lfPosx = (int)Input.mousePosition.x;
			lfTime = Time.time;		
		}
		if (touchDown2 && !touchDown){
			lfPosx2 = lfPosx;
			lfTime2 = lfTime;		
			lfPosx = (int)Input.mousePosition.x;
			lfTime = Time.time;	
			
			// Worked example: with w = 800, dragging the pointer 200 px to the left gives a
			// moveDistance of 0.25, so the strip sits 0.25 to the left of slidePos.
			moveDistance = (((touchPos.x-Input.mousePosition.x))/w);
			
			targX = slidePos-moveDistance;
			targPos = GameObject.Find("Sliders").transform.position;
			targPos.x = targX;
			GameObject.Find("Sliders").transform.position=targPos;		
			// Clamp the right edge at 0.1, slightly past the first page.
			if (GameObject.Find("Sliders").transform.position.x>0.1f){
				targX =0.1f;
				targPos = GameObject.Find("Sliders").transform.position;
				targPos.x = targX;
				GameObject.Find("Sliders").transform.position=targPos;		
			}
			// The left limit grows by 0.75 for each slider, so with sliderNumber 2 it is -0.85.
			if (GameObject.Find("Sliders").transform.position.x <((-0.75f*(sliderNumber-1))-0.1f)){
				targX =(-0.75f*(sliderNumber-1))-0.1f;
				targPos = GameObject.Find("Sliders").transform.position;
				targPos.x = targX;
				GameObject.Find("Sliders").transform.position=targPos;
			}
		}
		
		if (touchUp){
			// Swipes shorter than 20 px leave scrollVelocity unchanged, which matches the tap
			// threshold in TouchDetect. For example, 240 px to the right in 0.3 s gives +800 px
			// per second, and a positive velocity moves the strip to the right.
			if (Mathf.Abs(touchPos.x -touchLPos.x)>=20)	{scrollVelocity = (int)((touchLPos.x - touchPos.x)/(Time.time - touchTime)); 
			}
			timeTouchPhaseEnded = Time.time;
		}
			
		if (scrollVelocity!=0){
			// Decays by 5% per frame with truncation to int: 800 becomes 760, then 722. Small
			// values shrink the same way, 19 becomes 18, and finally 1 becomes 0, which ends the
			// glide.
			scrollVelocity =(int)( scrollVelocity *0.95f);
			// Distance uses the time since lfTime, the last drag or glide frame, so the glide
			// speed does not depend on frame rate. lfTime is reset just below.
			moveDistance = (scrollVelocity*(Time.time-lfTime))/w;
			targX = GameObject.Find("Sliders").transform.position.x+moveDistance;				
			targPos = GameObject.Find("Sliders").transform.position;
			targPos.x = targX;
			GameObject.Find("Sliders").transform.position=targPos;			
			lfTime=Time.time;
			// These are the same clamps as for the drag. The velocity is kept, so the strip rests
			// against the edge until the velocity decays away.
			if (GameObject.Find("Sliders").transform.position.x>0.1f){
				targX =0.1f;
				targPos = GameObject.Find("Sliders").transform.position;
				targPos.x = targX;
				GameObject.Find("Sliders").transform.position=targPos;				
			}
			if (GameObject.Find("Sliders").transform.position.x <((-0.75f*(sliderNumber-1))-0.1f)){
				targX =(-0.75f*(sliderNumber-1))-0.1f;
				targPos = GameObject.Find("Sliders").transform.position;
				targPos.x = targX;
				GameObject.Find("Sliders").transform.position=targPos;
			}
			
			if ((scrollVelocity>0.001f==false)&&(scrollVelocity>0))scrollVelocity =0;
			if ((scrollVelocity<-0.001f==false)&&(scrollVelocity<0))scrollVelocity =0;
		}
	}
	
	/// <summary>
	/// Acts on a tap at touchLPos for the current Menu. Buttons are looked up by name with
	/// GameObject.Find, which finds only active objects, so each named object must exist and be
	/// active. Starting a level writes its keys to PlayerPrefs, hides the menu, raises the Loading
	/// overlay and loads scene 1.
	/// </summary>
	public virtual void  DoGUI2 (){		
		
		Vector2 t2;
		t2=touchLPos;										

		if (Menu==0){
			// The else-if chain means at most one main-menu button acts per tap.
			if (GameObject.Find ("StartGame").guiTexture.HitTest(t2)) 
				SetGUIMenu(4);
			else 
			if (GameObject.Find ("BuildMode").guiTexture.HitTest(t2)) 
				SetGUIMenu(2);						
			else 
			if (GameObject.Find ("ExpertMode").guiTexture.HitTest(t2)) {
				// The lock child is added by SetGUIMenu(0). Without the lock, Expert starts level
				// 1 in mode 4. With it, the prompt is shown for level 21, which reads as a medal
				// on level 20.
				if (!GameObject.Find("ExpertMode").transform.FindChild("Lock(Clone)")){
					PlayerPrefs.SetInt("PLevel",1);
					PlayerPrefs.SetInt("Mode",4);
					GameObject.Find ("Menu0").SetActiveRecursively(false);
					Color tempColor = GameObject.Find("Loading").guiTexture.color;
					tempColor.a = 1;
					GameObject.Find("Loading").guiTexture.color =tempColor;
					Application.LoadLevel(1);
				}else LevelLocked(21);
			}
			else 
			if (GameObject.Find ("OpenFeint").guiTexture.HitTest(t2)) {
				// Picks the dashboard call based on the login state reported by the
				// OpenFeintController on the main camera.
				if (!((OpenFeintController)Camera.main.GetComponent(typeof(OpenFeintController))).LoggedIn()){		
					OpenFeintController.ViewDashboard2();				
				} else OpenFeintController.ViewDashboard();
			}
			else 
			if (GameObject.Find ("Download").guiTexture.HitTest(t2)) {
				// Sets mode 3, shows the Loading texture narrowed to 0.4 x scale on a
				// half-transparent overlay, then loads scene 1.
				PlayerPrefs.SetInt("Mode", 3);
				GameObject.Find ("Menu0").SetActiveRecursively(false);
				GameObject.Find ("Loading").guiTexture.texture = Loading;
				Vector3 tempVector3 = GameObject.Find ("Loading").guiTexture.transform.localScale;
				tempVector3.x = 0.4f;
				GameObject.Find ("Loading").guiTexture.transform.localScale = tempVector3;
				Color tempColor = GameObject.Find("Loading").guiTexture.color;
				tempColor.a = 0.5f;
				GameObject.Find("Loading").guiTexture.color =tempColor;							
				Application.LoadLevel(1);
			}	
			else 
			if (GameObject.Find ("Options").guiTexture.HitTest(t2)) 
					SetGUIMenu(3);
							
		} else
		if (Menu==1){
			// Back is checked first, so a tap on it never reaches the level buttons.
			if (GameObject.Find ("Back").guiTexture.HitTest(t2)) 			
				SetGUIMenu(0);		
			else 
			for (int i = 0;i<sliderNumber; i++){	
				// Once a level has been picked, the overlay alpha is 1, so the remaining sliders
				// in this pass are skipped.
				if (GameObject.Find ("Loading").guiTexture.color.a!=1) {
					foreach (Transform child  in GameObject.Find("Slider"+(i+1).ToString()).transform ) {
						string childName = child.name;
						if (child.gameObject.guiTexture.HitTest(t2) && !child.transform.FindChild("Lock(Clone)")){
							// The level number comes from the last two characters of the child
							// name, so every child must end in two digits. A name ending "07"
							// gives 7; any other ending makes int.Parse throw.
							int levelNum = int.Parse(childName.Substring(childName.Length-2,2));							
							PlayerPrefs.SetInt("PLevel",levelNum);		
							// && binds tighter than ||. Any level other than 31 starts, while 31
							// starts only once Unlock31 is 30; otherwise Unlock31() offers the
							// code prompt.
							if (PlayerPrefs.GetInt("PLevel")==31 && PlayerPrefs.GetInt("Unlock31")==30 ||PlayerPrefs.GetInt("PLevel")!=31) {
								PlayerPrefs.SetInt("Mode",1);
								GameObject.Find ("Menu1").SetActiveRecursively(false);
								Color tempColor = GameObject.Find("Loading").guiTexture.color;
								tempColor.a = 1;
								GameObject.Find("Loading").guiTexture.color =tempColor;
								Application.LoadLevel(1);
							}else Unlock31();
						}
						// Tapping a locked level opens the unlock-all prompt instead of starting
						// it.
						if (child.gameObject.guiTexture.HitTest(t2) && child.transform.FindChild("Lock(Clone)"))							
							LevelLocked(int.Parse(childName.Substring(childName.Length-2,2)));
					}
				}
			}	
		} else
		if (Menu==2){
			if (GameObject.Find ("Back").guiTexture.HitTest(t2))
				SetGUIMenu(0);		
			else 
			foreach (Transform child  in GameObject.Find("Slider1").transform) {
				string childName = child.name;
				if (child.gameObject.guiTexture.HitTest(t2)){
					int levelNum = int.Parse(childName.Substring(childName.Length-2,2));
					PlayerPrefs.SetInt("BLevel",levelNum);
					PlayerPrefs.SetInt("Mode",2);
					GameObject.Find ("Menu2").SetActiveRecursively(false);
					Color tempColor = GameObject.Find("Loading").guiTexture.color;
					tempColor.a = 0.5f;
					GameObject.Find("Loading").guiTexture.color =tempColor;
					Application.LoadLevel(1);
				}
			}			
		}
		//option setup
		else
		if (Menu==3){			
			if (GameObject.Find ("Back").guiTexture.HitTest(t2)) 
				SetGUIMenu(0);
			else{
				// B1, B2 and B3 act as a radio group for CMode 1 to 3: the chosen button gets blue
				// 0.51 and the others turn grey. B2 and B3 also set BPos to 2 and 1. SetGUIMenu(3)
				// then repaints every option and hides B1Off when CMode is 2 or 3.
				if (GameObject.Find ("B1").guiTexture.HitTest(t2)){
					Color tempColor = GameObject.Find("B1").guiTexture.color;
					tempColor.b = 0.51f;				
					GameObject.Find("B1").guiTexture.color =tempColor;
					GameObject.Find("B2").guiTexture.color = Color.gray;
					GameObject.Find("B3").guiTexture.color = Color.gray;
					PlayerPrefs.SetInt("CMode", 1);
					PlayerPrefs.Save();
					SetGUIMenu(3);
				}
				if (GameObject.Find ("B2").guiTexture.HitTest(t2)){
					Color tempColor = GameObject.Find("B2").guiTexture.color;
					tempColor.b = 0.51f;				
					GameObject.Find("B2").guiTexture.color =tempColor;
					GameObject.Find("B1").guiTexture.color = Color.gray;
					GameObject.Find("B3").guiTexture.color = Color.gray;
					PlayerPrefs.SetInt("CMode", 2);
					PlayerPrefs.SetInt("BPos", 2);
					PlayerPrefs.Save();
					SetGUIMenu(3);
				}
				if (GameObject.Find ("B3").guiTexture.HitTest(t2)){
					Color tempColor = GameObject.Find("B3").guiTexture.color;
					tempColor.b = 0.51f;				
					GameObject.Find("B3").guiTexture.color =tempColor;
					GameObject.Find("B2").guiTexture.color = Color.gray;
					GameObject.Find("B1").guiTexture.color = Color.gray;
					PlayerPrefs.SetInt("CMode", 3);
					PlayerPrefs.SetInt("BPos", 1);
					PlayerPrefs.Save();
					SetGUIMenu(3);
				}	
				// On/off toggles store 1 for on (blue 0.51) and 2 for off (grey). A tap while the
				// key holds any other value changes nothing but still saves. Sound also sets the
				// global AudioListener volume to 1 or 0.
				if (GameObject.Find ("SB1").guiTexture.HitTest(t2)){
					if (PlayerPrefs.GetInt("Sound") ==2) {
						AudioListener.volume=1;						
						PlayerPrefs.SetInt("Sound", 1);	
						Color tempColor = GameObject.Find("SB1").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("SB1").guiTexture.color =tempColor;					
					} else if (PlayerPrefs.GetInt("Sound") ==1) {
						AudioListener.volume=0;						
						PlayerPrefs.SetInt("Sound", 2);	
						GameObject.Find("SB1").guiTexture.color =Color.gray;						
					}
					PlayerPrefs.Save();
				}
				// Same 1/2 toggle as Sound, applied to the Explosion key.
				if (GameObject.Find ("XB1").guiTexture.HitTest(t2)){
					if (PlayerPrefs.GetInt("Explosion") ==2) {						
						PlayerPrefs.SetInt("Explosion", 1);	
						Color tempColor = GameObject.Find("XB1").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("XB1").guiTexture.color =tempColor;					
					} else if (PlayerPrefs.GetInt("Explosion") ==1) {						
						PlayerPrefs.SetInt("Explosion", 2);	
						GameObject.Find("XB1").guiTexture.color =Color.gray;						
					}
					PlayerPrefs.Save();
				}
				// HB1, HB2 and HB3 toggle HideA, HideS and HideZ the same way; Start makes sure
				// HideZ begins as 1 or 2.
				if (GameObject.Find ("HB1").guiTexture.HitTest(t2)){
					if (PlayerPrefs.GetInt("HideA") ==2) {						
						PlayerPrefs.SetInt("HideA", 1);	
						Color tempColor = GameObject.Find("HB1").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("HB1").guiTexture.color =tempColor;					
					} else if (PlayerPrefs.GetInt("HideA") ==1) {						
						PlayerPrefs.SetInt("HideA", 2);	
						GameObject.Find("HB1").guiTexture.color =Color.gray;						
					}
					PlayerPrefs.Save();
				}
				if (GameObject.Find ("HB2").guiTexture.HitTest(t2)){
					if (PlayerPrefs.GetInt("HideS") ==2) {						
						PlayerPrefs.SetInt("HideS", 1);	
						Color tempColor = GameObject.Find("HB2").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("HB2").guiTexture.color =tempColor;					
					} else if (PlayerPrefs.GetInt("HideS") ==1) {						
						PlayerPrefs.SetInt("HideS", 2);	
						GameObject.Find("HB2").guiTexture.color =Color.gray;						
					}
					PlayerPrefs.Save();
				}
				if (GameObject.Find ("HB3").guiTexture.HitTest(t2)){
					if (PlayerPrefs.GetInt("HideZ") ==2) {						
						PlayerPrefs.SetInt("HideZ", 1);	
						Color tempColor = GameObject.Find("HB3").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("HB3").guiTexture.color =tempColor;					
					} else if (PlayerPrefs.GetInt("HideZ") ==1) {						
						PlayerPrefs.SetInt("HideZ", 2);	
						GameObject.Find("HB3").guiTexture.color =Color.gray;						
					}
					PlayerPrefs.Save();
				}
				// B11 and B12 respond only when CMode is 1. Each sets BPos, has the Arrows object
				// run MoveArrows, and sets x, y, z on this object's CamFollow to (9,0,0) for BPos
				// 1 or (12,2,5) for BPos 2.
				if (PlayerPrefs.GetInt("CMode") == 1){
					if (GameObject.Find ("B11").guiTexture.HitTest(t2)){
						PlayerPrefs.SetInt("BPos", 1);	
						Color tempColor = GameObject.Find("B11").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("B11").guiTexture.color =tempColor;
						GameObject.Find("B12").guiTexture.color = Color.gray;
						GameObject.Find("Arrows").BroadcastMessage("MoveArrows");
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).z=0;
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).y=0;
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).x=9;
						PlayerPrefs.Save();
					}
					if (GameObject.Find ("B12").guiTexture.HitTest(t2)){
						PlayerPrefs.SetInt("BPos", 2);	
						Color tempColor = GameObject.Find("B12").guiTexture.color;
						tempColor.b = 0.51f;				
						GameObject.Find("B12").guiTexture.color =tempColor;
						GameObject.Find("B11").guiTexture.color = Color.gray;
						GameObject.Find("Arrows").BroadcastMessage("MoveArrows");
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).z=5;
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).y=2;
						((CamFollow)gameObject.GetComponent(typeof(CamFollow))).x=12;
						PlayerPrefs.Save();
					}
				}			
			}			
		}
		//option setup end
		else
		if (Menu ==4) {
			if (GameObject.Find ("Back").guiTexture.HitTest(t2)) 	
				SetGUIMenu(0);	
			else {
				// Free sets ModeP to 1 and opens the free list (menu 1); Pro sets ModeP to 2 and
				// opens the pro list (menu 6).
				if (GameObject.Find ("Free").guiTexture.HitTest(t2)) {
					PlayerPrefs.SetInt("ModeP",1);						
					SetGUIMenu(1);
				}
				else
				if (GameObject.Find ("Pro").guiTexture.HitTest(t2)) {
					PlayerPrefs.SetInt("ModeP",2);
					SetGUIMenu(6);			
				}							 
			}		
					
		}
		else 
		if (Menu ==6) {
			if (GameObject.Find ("Back").guiTexture.HitTest(t2)) 			
				SetGUIMenu(0);
			else {
				// Same selection as in menu 1 but without the overlay check or the level-31 gate;
				// return stops the scan once a level is loading.
				for (int i = 0;i<sliderNumber; i++){
					foreach (Transform child  in GameObject.Find("Slider"+(i+1).ToString()).transform ) {
						string childName = child.name;
						if (child.gameObject.guiTexture.HitTest(t2) && !child.transform.FindChild("Lock(Clone)")){
							int levelNum = int.Parse(childName.Substring(childName.Length-2,2));							
							PlayerPrefs.SetInt("PLevel",levelNum);		
							PlayerPrefs.SetInt("Mode",1);
							GameObject.Find ("Menu6").SetActiveRecursively(false);
							Color tempColor = GameObject.Find("Loading").guiTexture.color;
							tempColor.a = 1;
							GameObject.Find("Loading").guiTexture.color =tempColor;
							Application.LoadLevel(1);
							return;
						}
						if (child.gameObject.guiTexture.HitTest(t2) 
						&& child.transform.FindChild("Lock(Clone)"))						
						LevelLocked(int.Parse(childName.Substring(childName.Length-2,2)));
					}
				}	
			}			
		}
		// Menu 5 is the unlock-all prompt opened by LevelLocked. Cancel or a back press hides
		// UnlockAllOff and restores tMenu without rebuilding it. UnlockA calls UnlockAll on the
		// main camera's IABUIManager and then rebuilds tMenu through SetGUIMenu, which refreshes
		// its lock markers.
		if (Menu ==5) {
			if (GameObject.Find ("Cancel").guiTexture.HitTest(t2) || Input2.mBPress) {
				GameObject.Find ("UnlockAllOff").SetActiveRecursively(false);
				Menu = tMenu;
			}
			else
			if (GameObject.Find ("UnlockA").guiTexture.HitTest(t2)) {
				GameObject.Find ("UnlockAllOff").SetActiveRecursively(false);
				((IABUIManager)Camera.main.GetComponent(typeof(IABUIManager))).UnlockAll();
				SetGUIMenu(tMenu);
			}							
		}
	}
	/// <summary>
	/// Shows menu m by activating everything under "Menus" and then hiding the rest. Markers are
	/// destroyed and instantiated anew on each call.
	/// </summary>
	public virtual void  SetGUIMenu ( int m  ){
		xperiaTap=false;
		Menu =m;		
		
		// Everything under Menus is activated first because GameObject.Find cannot see inactive
		// objects; the menus that must stay hidden are then found and deactivated.
		GameObject.Find("Menus").SetActiveRecursively(true);
		if (m == 0){
			GameObject.Find ("Menu2").SetActiveRecursively(false);					
			GameObject.Find ("Menu1").SetActiveRecursively(false);
			GameObject.Find ("Menu3").SetActiveRecursively(false);
			GameObject.Find ("Menu4").SetActiveRecursively(false);
			GameObject.Find ("Menu6").SetActiveRecursively(false);
			Transform parent = GameObject.Find ("ExpertMode").transform;		
			// The Expert lock is removed and added again on every call. It is added unless the
			// SoundX check passes or level 20 holds any medal.
			if (parent.FindChild("Lock(Clone)")) Destroy(parent.FindChild("Lock(Clone)").gameObject);
			// Reads SoundX through EncryptedPlayerPrefs with 24315 as the default. Only a stored
			// 72154 counts as a pass, here and in both level lists.
			if (EncryptedPlayerPrefs.GetInt("SoundX",24315)!=72154 && PlayerPrefs.GetInt("Level20Medal")==0){
				GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Lock"));		
				go.transform.parent = parent;
				go.transform.localPosition = new Vector3(0.35f,-0.25f,4);
				go.transform.localScale = new Vector3(0.125f, 0.5175f, 1);
			}
		} 
		if (m == 1){
			GameObject.Find ("Menu2").SetActiveRecursively(false);
			GameObject.Find ("Menu3").SetActiveRecursively(false);
			GameObject.Find ("Menu0").SetActiveRecursively(false);
			GameObject.Find ("Menu4").SetActiveRecursively(false);
			GameObject.Find ("Menu6").SetActiveRecursively(false);
			// locked carries across children and sliders in scan order. The first level without a
			// medal stays open and sets locked, so every later level without a medal gets a lock.
			// Example: with medals on 01 and 02 only, 03 is open and 04 onward are locked. Levels
			// above maxLevel are locked outright, and a passing SoundX clears every lock.
			bool locked = false;
			for (int i = 0;i<sliderNumber; i++){
				foreach (Transform child  in GameObject.Find("Slider"+(i+1).ToString()).transform ) {
					string childName = child.name;									
					// Instantiated prefabs get a (Clone) suffix in their names, so this removes
					// markers left by an earlier call. Destroy takes effect at the end of the
					// frame.
					foreach (Transform marker  in child) if (marker.name.EndsWith("(Clone)")) Destroy(marker.gameObject);
						int levelNum = int.Parse(childName.Substring(childName.Length-2,2));					
						// The medal key is Level<number>Medal, for example Level7Medal for a child
						// ending "07". Values 1, 2 and 3 pick Bronze, Silver and Gold.
						int medalLevel =PlayerPrefs.GetInt("Level"+levelNum.ToString()+"Medal");			
						if (medalLevel>0) {							
							GameObject go=null;							
							if (medalLevel==1) go = (GameObject)Instantiate(Resources.Load("Prefabs/Bronze"));
							if (medalLevel==2) go = (GameObject)Instantiate(Resources.Load("Prefabs/Silver"));
							if (medalLevel==3) go = (GameObject)Instantiate(Resources.Load("Prefabs/Gold"));							
							go.transform.parent = child;
							go.transform.localPosition = new Vector3(-0.3f,0.3f,4);
							go.transform.localScale = new Vector3(0.5f, 0.55f, 1);
						}else{							
							if (levelNum > maxLevel)locked = true;
							if (EncryptedPlayerPrefs.GetInt("SoundX",24315)==72154)locked=false;
							if (locked){	
								GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Lock"));
								go.transform.parent = child;
								go.transform.localPosition = new Vector3(0.35f,-0.25f,4);
								go.transform.localScale = new Vector3(0.5f, 0.75f, 1);
							}else locked=true;
						}
				}
			}			
		} 
		if (m == 2) {
			GameObject.Find ("Menu3").SetActiveRecursively(false);
			GameObject.Find ("Menu1").SetActiveRecursively(false);
			GameObject.Find ("Menu0").SetActiveRecursively(false);		
			GameObject.Find ("Menu4").SetActiveRecursively(false);
			GameObject.Find ("Menu6").SetActiveRecursively(false);
		}
		if (m == 3) {
			GameObject.Find ("Menu2").SetActiveRecursively(false);
			GameObject.Find ("Menu1").SetActiveRecursively(false);
			GameObject.Find ("Menu0").SetActiveRecursively(false);
			GameObject.Find ("Menu4").SetActiveRecursively(false);	
			GameObject.Find ("Menu6").SetActiveRecursively(false);
			// Repaints the options from PlayerPrefs: selected items get blue 0.51 and the rest
			// turn grey. B11 and B12 are painted only for CMode 1, and B1Off, active again after
			// the Menus activation, is hidden for CMode 2 or 3.
			if (PlayerPrefs.GetInt("CMode") == 1){			
				Color tempColor2 = GameObject.Find("B1").guiTexture.color;
				tempColor2.b = 0.51f;				
				GameObject.Find("B1").guiTexture.color =tempColor2;	
				if (PlayerPrefs.GetInt("BPos") == 1){
					Color tempColor3 = GameObject.Find("B11").guiTexture.color;
					tempColor3.b = 0.51f;
					GameObject.Find("B11").guiTexture.color =tempColor3;					
				}else GameObject.Find("B11").guiTexture.color = Color.gray;
				if (PlayerPrefs.GetInt("BPos") == 2){
					Color tempColor3 = GameObject.Find("B12").guiTexture.color;
					tempColor3.b = 0.51f;
					GameObject.Find("B12").guiTexture.color =tempColor3;					
				}else GameObject.Find("B12").guiTexture.color = Color.gray;			
			} else GameObject.Find("B1").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("CMode") == 2){
				
				Color tempColor2 = GameObject.Find("B2").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("B2").guiTexture.color =tempColor2;
				GameObject.Find("B1Off").SetActiveRecursively(false);
			} else GameObject.Find("B2").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("CMode") == 3){				
				Color tempColor2 = GameObject.Find("B3").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("B3").guiTexture.color =tempColor2;
				GameObject.Find("B1Off").SetActiveRecursively(false);
			} else GameObject.Find("B3").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("Sound") == 1){	
				Color tempColor2 = GameObject.Find("SB1").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("SB1").guiTexture.color =tempColor2;
			}else GameObject.Find("SB1").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("Explosion") == 1){	
				Color tempColor2 = GameObject.Find("XB1").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("XB1").guiTexture.color =tempColor2;
			}else GameObject.Find("XB1").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("HideA") == 1){	
				Color tempColor2 = GameObject.Find("HB1").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("HB1").guiTexture.color =tempColor2;
			}else GameObject.Find("HB1").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("HideS") == 1){	
				Color tempColor2 = GameObject.Find("HB2").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("HB2").guiTexture.color =tempColor2;
			}else GameObject.Find("HB2").guiTexture.color = Color.gray;
			if (PlayerPrefs.GetInt("HideZ") == 1){	
				Color tempColor2 = GameObject.Find("HB3").guiTexture.color;
				tempColor2.b = 0.51f;
				GameObject.Find("HB3").guiTexture.color =tempColor2;
			}else GameObject.Find("HB3").guiTexture.color = Color.gray;
		}
		if (m == 4) {
			GameObject.Find ("Menu3").SetActiveRecursively(false);
			GameObject.Find ("Menu1").SetActiveRecursively(false);
			GameObject.Find ("Menu0").SetActiveRecursively(false);
			GameObject.Find ("Menu2").SetActiveRecursively(false);
			GameObject.Find ("Menu6").SetActiveRecursively(false);
		}
		if (m == 6) {
			GameObject.Find ("Menu3").SetActiveRecursively(false);
			GameObject.Find ("Menu1").SetActiveRecursively(false);
			GameObject.Find ("Menu0").SetActiveRecursively(false);
			GameObject.Find ("Menu2").SetActiveRecursively(false);
			GameObject.Find ("Menu4").SetActiveRecursively(false);	
			// Builds the pro-list markers from ProLevel<number>Medal keys and scans
			// sliderNumberPro sliders.
			bool locked = false;					
			for (int i = 0;i<sliderNumberPro; i++){								
				foreach (Transform child  in GameObject.Find("Slider"+(i+1).ToString()).transform ) {					
					string childName = child.name;
					foreach (Transform marker  in child) if (marker.name.EndsWith("(Clone)")) Destroy(marker.gameObject);
					int levelNum = int.Parse(childName.Substring(childName.Length-2,2));					
					int medalLevel =PlayerPrefs.GetInt("ProLevel"+levelNum.ToString()+"Medal");					
					if (medalLevel>0) {
						GameObject go=null;
						if (medalLevel==1) go = (GameObject)Instantiate(Resources.Load("Prefabs/Bronze"));
						if (medalLevel==2) go = (GameObject)Instantiate(Resources.Load("Prefabs/Silver"));
						if (medalLevel==3) go = (GameObject)Instantiate(Resources.Load("Prefabs/Gold"));
						go.transform.parent = child;
						go.transform.localPosition = new Vector3(-0.3f,0.3f,4);
						go.transform.localScale = new Vector3(0.5f, 0.55f, 1);
					}else{
						if (levelNum > maxLevel)locked = true;
						if (EncryptedPlayerPrefs.GetInt("SoundX",24315)==72154)locked=false;
						locked=false;
						if (locked){	
							GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Lock"));
							go.transform.parent = child;
							go.transform.localPosition = new Vector3(0.35f,-0.25f,4);
							go.transform.localScale = new Vector3(0.5f, 0.75f, 1);
						}else locked=true;
					}
				}			
			}			
		}
	}	
	
	/// <summary>
	/// Treats any touch or the left mouse button as a single pointer and reads its position from
	/// Input.mousePosition. Each flag change depends on the value touchDown2 held from the previous
	/// call.
	/// </summary>
	public virtual void  TouchDetect (){
		// On release, touchUp is raised only on the first frame after a press, while touchDown2 is
		// still set, and then all press flags clear.
		if (Input.touchCount <=0 && !Input.GetMouseButton (0)) {
			touchUp=false;
			if (touchDown2) touchUp=true;
			touchDown = false;
			touchDown2 = false;
			touchTap=false;	
		}
		if (Input.touchCount>0 || Input.GetMouseButton (0)){
			// touchDown lasts one frame: it is cleared on the second frame of contact and set
			// again only after a release has cleared touchDown2.
			if (touchDown){		
				touchDown = false;
			}
			if (touchDown2==false) {
				touchDown = true;
				touchDown2 = true;
			}	
			touchLPos = Input.mousePosition;		
		} 
		// The start position and time are taken only on the first frame of the press.
		if (touchDown){				
			touchPos = Input.mousePosition;			
			touchTime = Time.time;			
		}
		// A tap is a release within 1 s of the press after moving less than 20 px, for example a
		// press at (100,100) released at (110,105) after 0.2 s. touchTap lasts one frame, because
		// the next frame with no contact clears it.
		if (touchUp && Time.time-touchTime<1 && Vector2.Distance(touchPos, touchLPos)<20){
			touchTap=true;
		}
		
	}
	
	/// <summary>
	/// Opens the code prompt by setting Unlock31 to 1 and activating Messages. It does nothing once
	/// the value is 2 or more, which includes the unlocked value 30.
	/// </summary>
	public virtual void  Unlock31 (){
		if (PlayerPrefs.GetInt("Unlock31")<2) {
			PlayerPrefs.SetInt("Unlock31",1);
			GameObject.Find ("Messages").SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Opens the unlock-all prompt. The label names the level before the locked one, so level 12
	/// gives "medal on level 11". The current menu is saved in tMenu so that menu 5 can return to
	/// it.
	/// </summary>
	public virtual void  LevelLocked ( int levelNum  ){
		GameObject.Find ("UnlockAllOn").SetActiveRecursively(true);
		GameObject.Find("GUI Text2").guiText.text = "medal on level "+(levelNum-1).ToString();
		tMenu=Menu;
		Menu =5;	
	}
	
}
