/*
 * A state machine keyed on menuType draws every screen with Unity's immediate-mode GUI. OnGUI
 * draws the screen for the current state, and its buttons change state by assigning menuType,
 * loading scene 0 or 1, or pausing through Time.timeScale. Update handles Escape and sets hover
 * flags by comparing the pointer with bounds precomputed from the screen size. Two options screens
 * let the user drag the music and sound sliders into static percentages read through the static
 * getters, and cycle the Localizations language. EndGame switches to the win or lose screen,
 * optionally after a delay that Update counts down.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public Texture2D texButtonPassiveUp;
	public Texture2D texButtonPassiveCenter;
	public Texture2D texButtonPassiveDown;

	public Texture2D texButtonActiveUp;
	public Texture2D texButtonActiveCenter;
	public Texture2D texButtonActiveDown;

	public Texture2D texLanguageButtonLeft;
	public Texture2D texLanguageButtonRight;

	public Texture2D texRegulator;
	public Texture2D texRegulatorButton;
	public Texture2D texRegulatorUseLine;

	/// <summary>
	/// The code also uses 3 for main-menu options, 4 for in-game options, 5 for the end-game screen
	/// and 6 for help.
	/// </summary>
	public int menuType;
	//0 - Menu
	//1 - UI
	//2 - GameMenu


	private GUIStyle styleText;
	private	Color    colorText;

	/// <summary>
	/// Right edge of the button column for hover tests, since slots start at x 10 and are
	/// Screen.width/3 wide. Like every size field here, it is fixed from the screen size when the
	/// component is constructed.
	/// </summary>
	private int  positionXButtonEnd = Screen.width/3 + 10;
	/// <summary>
	/// Y bounds of the five slots in Input.mousePosition space, whose origin is bottom-left while
	/// GUI rects start top-left. With height 600 each slot is 100 tall, so rectFirst (GUI y 10 to
	/// 110) maps to input y 490 to 590.
	/// </summary>
	private	int  positionYButtonZero = Screen.height - 10;
	private	int  positionYButtonFirst = Screen.height - (Screen.height/6 + 10);
	private	int  positionYButtonSecond = Screen.height - (2*(Screen.height/6) + 10);
	private	int  positionYButtonThird = Screen.height - (3*(Screen.height/6) + 10);
	private	int  positionYButtonFourth = Screen.height - (4*(Screen.height/6) + 10);
	private	int  positionYButtonFifth = Screen.height - (5*(Screen.height/6) + 10);

	/// <summary>
	/// Hover bounds for the small top-left button rectMenuUI; with height 600 it covers input y 540
	/// to 590.
	/// </summary>
	private int  positionXUIMainButton = Screen.width/6 + 10;
	private	int  positionYUIMainButton = Screen.height - (Screen.height/12 + 10);

	private bool activePassiveFirstButton;
	private bool activePassiveSecondButton;
	private bool activePassiveThirdButton;
	private bool activePassiveFourthButton;
	private bool activePassiveFifthButton;
	private bool activePassiveUIMenuButton;

	/// <summary>
	/// Five stacked slots, each Screen.height/6 tall, starting 10 pixels from the top-left corner.
	/// </summary>
	private	Rect rectFirst   = new Rect(10, 10,
		                            	    Screen.width/3, 
		                           		Screen.height/6);

	private	Rect rectSecond  = new Rect(10, 10 + Screen.height/6, 
		                            	    Screen.width/3, 
		                           		Screen.height/6);

	private	Rect rectThird   = new Rect(10, 10 + 2 * (Screen.height/6),
		                            	    Screen.width/3, 
		                           		Screen.height/6);

	private	Rect rectFourth  = new Rect(10, 10 + 3 * (Screen.height/6),
		                            	    Screen.width/3, 
		                           		Screen.height/6);

	private	Rect rectFifth   = new Rect(10, 10 + 4 * (Screen.height/6),
		                            	    Screen.width/3, 
		                           		Screen.height/6);

	private Rect rectMenuUI  = new Rect(10, 10,
		                            	    Screen.width/6, 
		                            	    Screen.height/12);

	/// <summary>
	/// Language arrows are squares Screen.height/10 wide near each edge; rectLanguage fills the gap
	/// between them for the language name.
	/// </summary>
	private Rect rectLanguageButtonLeft   = new Rect(Screen.width/4.5f, 
													 Screen.height/19,
		                            	             Screen.height/10, 
		                           		             Screen.height/10);

	private Rect rectLanguageButtonRight   = new Rect(Screen.width - Screen.width/4.5f, 
													 Screen.height/19,
		                            	             Screen.height/10, 
		                           		             Screen.height/10);

	private Rect rectLanguage = new Rect(Screen.width/4.5f + Screen.height/10,
					                     Screen.height/19,
		                            	 Screen.width - 2*(Screen.width/4.5f) - Screen.height/10, 
		                            	 Screen.height/10);

    private Rect rectMusicRegulator = new Rect(1.2f*(Screen.width/3),
					                         Screen.height/6 + Screen.height/20,
		                            	        1.42f*Screen.width/3, 
		                           		    Screen.height/12);

    /// <summary>
    /// Top of the music knob in GUI coordinates; CheckRegulatorsMouseDown flips it into input space
    /// for hit tests.
    /// </summary>
    private  float yCoordinateMusicButton = Screen.height/6 + Screen.height/20;

    private Rect rectMusicRegulatorButton;

    private Rect rectMusicUseLine;

    private Rect rectSoundRegulator = new Rect(1.2f*(Screen.width/3),
					                        2 * (Screen.height/6) + Screen.height/20,
		                            	        1.42f*Screen.width/3, 
		                           		    Screen.height/12);

    private  float yCoordinateSoundButton = 2 * (Screen.height/6) + Screen.height/20;

    private Rect rectSoundRegulatorButton;

    private Rect rectSoundUseLine;

    /// <summary>
    /// The knob travels from xStartCoordinateButton to xEndCoordinateButton, and onePercent is a
    /// hundredth of that span. With width 900 and height 600: start 360, end 750, onePercent 3.9,
    /// so value 50 puts the knob at 555.
    /// </summary>
    private float xStartCoordinateButton = 1.2f*(Screen.width/3);
    private float xEndCoordinateButton = 2.6f*(Screen.width/3) - Screen.height/20;
    private float onePercent;

    private Rect rectLoading = new Rect(Screen.width/4.5f, 
					                  Screen.height - Screen.height/3,
		                            	 Screen.width - 2*(Screen.width/4.5f), 
		                            	 Screen.height/6);

    private Rect rectWin = new Rect(Screen.width/4.5f, 
					                  Screen.height/3,
		                            	 Screen.width - 2*(Screen.width/4.5f), 
		                            	 Screen.height/6);

	/// <summary>
	/// Gates both Update and OnGUI; being static, it is shared by every Menu.
	/// </summary>
	public static bool enablePrintMenu = true;

	/// <summary>
	/// Set while any touch is down, so Update can clear hover highlights on the frame the last
	/// finger lifts.
	/// </summary>
	private bool    isTouch;

	/// <summary>
	/// Which slider is being dragged; CheckRegulatorsMouseDown leaves at most one of the two set.
	/// </summary>
	private bool    musicRegulator;

	private bool    soundRegulator;

	/// <summary>
	/// Static so the chosen volume survives scene loads and new Menu instances; Start rebuilds the
	/// slider from it.
	/// </summary>
	private static int MusicOption = 50;

	private static int SoundOption = 50;


	private bool winLose;
	private static bool endGame;
	/// <summary>
	/// Keeps the end-game sound to one play, since OnGUI runs several times per frame.
	/// </summary>
	private bool playSoundEndGame;
	/// <summary>
	/// Seconds left before the end-game screen may draw.
	/// </summary>
	private float timerEndGame;

	private static bool enableUseHelp = true;

	/// <summary>
	/// Set to 1 when scene 1 is loaded and 0 when returning to scene 0.
	/// </summary>
	private static int MusicType;

	void Start () {
		// With this false the main menu draws three slots and puts exit in the third.
		enableUseHelp = false;
		styleText = new GUIStyle();
		colorText = new Color(1,1,1,1);
		styleText.normal.textColor = colorText;
		styleText.alignment = TextAnchor.MiddleCenter;


		// onePercent must exist before the knob and fill rects below, which scale the stored
		// percentages by it.
		onePercent = (xEndCoordinateButton - xStartCoordinateButton)/100;

		// The knob's left edge is placed at the stored value, so reopening options shows the
		// current setting.
		rectMusicRegulatorButton = new Rect(xStartCoordinateButton + onePercent*MusicOption, 
					                         yCoordinateMusicButton,
		                            	        Screen.height/12, 
		                           		    Screen.height/12);

		// The fill starts slightly right of the track and spans the value plus two fifths of the
		// knob width, so it reaches under the knob.
		rectMusicUseLine = new Rect(rectMusicRegulator.x*1.023f,
			                          rectMusicRegulator.y,
			                          onePercent*MusicOption + (rectMusicRegulatorButton.width/2.5f), 
		                            	     rectMusicRegulator.height);

		rectSoundRegulatorButton = new Rect(xStartCoordinateButton + onePercent*SoundOption, 
					                         yCoordinateSoundButton,
		                            	        Screen.height/12, 
		                           		    Screen.height/12);

		rectSoundUseLine = new Rect(rectSoundRegulator.x*1.023f,
			                          rectSoundRegulator.y,
			                          onePercent*SoundOption + (rectSoundRegulatorButton.width/2.5f), 
		                            	     rectSoundRegulator.height);
	}
	
	void Update () {
		if (enablePrintMenu) {
			// Escape quits from the main menu; from the level or its pause menu it undoes any
			// pause, resets music type and end-game state and loads scene 0. Other states ignore
			// it.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if(menuType == 0){
					Application.Quit();
				}   	
				if(menuType == 1 || menuType == 2){
					Time.timeScale = 1;
					MusicType = 0;
					menuType = 0;
					endGame = false;
					Application.LoadLevel(0);
				}
			}
			// States 1 and 6 show only the small top-left button, so they test its bounds; the
			// rest use the five-slot test.
			if(menuType != 1 && menuType != 6){
				CheckButton();
			}
			else if(menuType == 1 || menuType == 6 ){
				if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXUIMainButton){
					if(Input.mousePosition.y < positionYButtonZero && Input.mousePosition.y > positionYUIMainButton ){
						activePassiveUIMenuButton = true;
					}
					else
					{
						activePassiveUIMenuButton = false;
					}
				}
				else
				{
					activePassiveUIMenuButton = false;
				}
			}

			if(Input.touchCount > 0){
				isTouch = true;
			}
			else
			{
				// Runs once on the frame the last touch ends, clearing highlights that would
				// otherwise stay where the finger lifted.
				if(isTouch == true)
				{
					isTouch = false;
					activePassiveFirstButton = false;
					activePassiveSecondButton = false;
					activePassiveThirdButton  = false; 
					activePassiveFourthButton = false;
					activePassiveUIMenuButton = false;	  
				}	
			}	

			// Time.deltaTime is scaled time, so this delay follows Time.timeScale.
			if(timerEndGame > 0 && endGame) {
				timerEndGame -= Time.deltaTime;
			}
		}
	}

	void OnGUI () {
		if (enablePrintMenu) {
			// These are separate ifs in ascending order, so a button that moves to a
			// higher-numbered state lets that screen draw in the same OnGUI call.
			if(menuType == 0){
				DrawMainMenu();
			}
			if(menuType == 1){
				DrawMenuUI();
			}
			if(menuType == 2){
				DrawGameMenu();
			}
			if(menuType == 3){
				DrawMainMenuOptions();
			}
			if(menuType == 4){
				DrawGameOptions();
			}
			if(menuType == 5 && timerEndGame <= 0){
				DrawEndGameMenu(winLose);
			}
			if(menuType == 6){
				DrawHelpMenu();
			}
		}
	}

	void DrawMainMenu(){
		// Font size is 35 percent of a slot height, e.g. 35 on a 600-pixel-high screen.
		SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.35f));
		// The last drawn slot takes the bottom texture, so the flags differ with the number of
		// buttons.
		if(enableUseHelp)
		{	
			DrawTextureButtons(true, true, true, true, false);
		}
		else
		{
			DrawTextureButtons(true, true, true, false, false);
		}

		// The loading label is drawn in this same pass before LoadLevel; menuType 1 makes the
		// loaded level show the small menu button.
		if(GUI.Button(rectFirst,Localizations.GetPhrase("play"), styleText)){
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
			MusicType = 1;
			menuType = 1;
			Application.LoadLevel(1);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
		}
		
		if(GUI.Button(rectSecond,Localizations.GetPhrase("options"), styleText)){
			menuType = 3;
		}

		if(enableUseHelp)
		{
			if(GUI.Button(rectThird,Localizations.GetPhrase("help"), styleText)){
				menuType = 6;
			}
		
			if(GUI.Button(rectFourth,Localizations.GetPhrase("exit"), styleText)){
				Application.Quit();
			}
		}
		else
		{
			if(GUI.Button(rectThird,Localizations.GetPhrase("exit"), styleText)){
				Application.Quit();
			}		
		}
	}
	
	void DrawGameMenu(){
		SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.35f));
		DrawTextureButtons(true, true, true, true, false);

		// Undoes the pause set by DrawMenuUI.
		if(GUI.Button(rectFirst,Localizations.GetPhrase("back"), styleText)){
			Time.timeScale = 1;
			menuType = 1;
		}

		if(GUI.Button(rectSecond,Localizations.GetPhrase("options"), styleText)){
			menuType = 4;
		}
		
		// This menu is reached with the game paused, so restarting must restore timeScale.
		if(GUI.Button(rectThird,Localizations.GetPhrase("restart"), styleText)){
			MusicType = 1;
			menuType = 1;
			Time.timeScale = 1;
			Application.LoadLevel(1);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
		}
		
		if(GUI.Button(rectFourth,Localizations.GetPhrase("mainMenu"), styleText)){
			MusicType = 0;
			menuType = 0;
			Time.timeScale = 1;
			Application.LoadLevel(0);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
		}
	}

	void DrawGameOptions(){
		checkTouchOptions();
        SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.35f));

        DrawOptions();
		// Only slots four and five are button textures here; slots two and three hold the volume
		// labels drawn by DrawOptions.
		DrawTextureButtons(false, false, false, true, true);

		if(GUI.Button(rectFourth,Localizations.GetPhrase("mainMenu"), styleText)){
			MusicType = 0;
			menuType = 0;
			Time.timeScale = 1;
			Application.LoadLevel(0);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
		}

		if(GUI.Button(rectFifth,Localizations.GetPhrase("back"), styleText)){
			// Back returns to the pause menu, leaving time stopped.
			menuType = 2;
		}
	}

	void DrawMainMenuOptions(){
		checkTouchOptions();
        SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.35f));

        DrawOptions();
		// Slot four is the last button here, so it takes the bottom texture.
		DrawTextureButtons(false, false, false, true, false);

		if(GUI.Button(rectFourth,Localizations.GetPhrase("back"), styleText)){
			menuType = 0;
		}
	}

	void DrawMenuUI(){  
        SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.25f));
		if(activePassiveUIMenuButton){
			GUI.DrawTexture(rectMenuUI, texButtonActiveUp);
		}
		else
		{
			GUI.DrawTexture(rectMenuUI, texButtonPassiveUp);
		}
		if(GUI.Button(rectMenuUI,Localizations.GetPhrase("menu"), styleText)){
			// Pausing stops scaled time; the pause menu's exits set it back to 1.
			Time.timeScale = 0;
			menuType = 2;
		}
	}

	void DrawOptions(){
		
		// Textures are drawn first, then transparent empty-text buttons over the arrows catch
		// clicks.
		GUI.DrawTexture(rectLanguageButtonLeft, texLanguageButtonLeft);
		GUI.DrawTexture(rectLanguageButtonRight, texLanguageButtonRight);

		GUI.DrawTexture(rectMusicRegulator, texRegulator);
		GUI.DrawTexture(rectMusicUseLine, texRegulatorUseLine);
		GUI.DrawTexture(rectMusicRegulatorButton, texRegulatorButton);

		GUI.DrawTexture(rectSoundRegulator, texRegulator);
		GUI.DrawTexture(rectSoundUseLine, texRegulatorUseLine);
		GUI.DrawTexture(rectSoundRegulatorButton, texRegulatorButton);


		// Languages are numbered 1 to countLanguage and the arrows wrap: with three, left from 1
		// goes to 3 and right from 3 goes to 1.
		if(GUI.Button(rectLanguageButtonLeft, string.Empty, styleText)){
			if(Localizations.GetCurrLanguage() == 1)
			{
				Localizations.SetCurrLanguage(Localizations.countLanguage);
			}
			else
			{
				Localizations.SetCurrLanguage(Localizations.GetCurrLanguage() - 1);
			}
		}

		if(GUI.Button(rectLanguageButtonRight, string.Empty, styleText)){
			if(Localizations.GetCurrLanguage() == Localizations.countLanguage)
			{
				Localizations.SetCurrLanguage(1);
			}
			else
			{
				Localizations.SetCurrLanguage(Localizations.GetCurrLanguage() + 1);
			}
		}

		GUI.Label(rectLanguage,Localizations.GetPhrase("langType"), styleText);

		// Slot rects are reused as label areas beside the sliders.
		GUI.Label(rectSecond,Localizations.GetPhrase("music") + " : "
		                     + MusicOption.ToString() + "%", styleText);

		GUI.Label(rectThird,Localizations.GetPhrase("sound") + " : "
		                    + SoundOption.ToString() + "%", styleText);
	}

	void DrawEndGameMenu(bool win){

		SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.35f));

		// Only two buttons here, so the second slot takes the bottom texture.
		DrawTextureButtons(true, true, false, false, false);

		// endGame and playSoundEndGame are reset so the next round can end and play its sound
		// again.
		if(GUI.Button(rectFirst,Localizations.GetPhrase("restart"), styleText)){
			endGame = false;
			MusicType = 1;
			menuType = 1;
			playSoundEndGame = false;
			Application.LoadLevel(1);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
		}
		
		if(GUI.Button(rectSecond,Localizations.GetPhrase("mainMenu"), styleText)){
			endGame = false;
			MusicType = 0;
			menuType = 0;
			Time.timeScale = 1;
			playSoundEndGame = false;
			Application.LoadLevel(0);
			SetTextOptions(0.7f,1f,1f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectLoading,Localizations.GetPhrase("loading"), styleText);
		}

		if(win)
		{
			SetTextOptions(1f,0.92f,0.016f,(int)(Screen.height/6 * 0.5f));
			GUI.Label(rectWin,Localizations.GetPhrase("win"), styleText);
			// The flag stays set until a restart or main-menu button clears it.
			if(!playSoundEndGame){
				playSoundEndGame = true;
				SoundMaster.Play2D("win","SoundWin", 1f, 0f);		
			}
		}
		else
		{
			// Lose text sizes from Screen.height/3, twice the win size: 100 versus 50 on a
			// 600-pixel screen.
			SetTextOptions(0.4f,0.5f,1f,(int)(Screen.height/3 * 0.5f));
			GUI.Label(rectWin,Localizations.GetPhrase("lose"), styleText);
			if(!playSoundEndGame){
				playSoundEndGame = true;
				SoundMaster.Play2D("lose","SoundLose", 1f, 0f);
			}
		}
	}

	void DrawHelpMenu(){
        SetTextOptions(1f,1f,1f,(int)(Screen.height/6 * 0.25f));
		// Same small button as the in-level UI, but it leads back to the main menu.
		if(activePassiveUIMenuButton){
			GUI.DrawTexture(rectMenuUI, texButtonActiveUp);
		}
		else
		{
			GUI.DrawTexture(rectMenuUI, texButtonPassiveUp);
		}
		if(GUI.Button(rectMenuUI,Localizations.GetPhrase("menu"), styleText)){
			menuType = 0;
		}
	}

	/// <summary>
	/// Each flag says whether a slot is drawn. The first slot uses the top texture, the fifth the
	/// bottom one, and slots two to four pass the next slot's flag to DrawButton. For (true, true,
	/// true, false, false): top, center, bottom.
	/// </summary>
	void DrawTextureButtons(bool first, bool second, bool third, bool fourth, bool fifth){
		if(first){
			if(activePassiveFirstButton){
				GUI.DrawTexture(rectFirst, texButtonActiveUp);
			}
			else
			{
				GUI.DrawTexture(rectFirst, texButtonPassiveUp);
			}
		}			

		if(second){
			DrawButton(rectSecond, third, activePassiveSecondButton);			
		}			

		if(third){
			DrawButton(rectThird, fourth, activePassiveThirdButton);			
		}

		if(fourth){
			DrawButton(rectFourth, fifth, activePassiveFourthButton);			
		}	

		if(fifth){
			if(activePassiveFifthButton){
				GUI.DrawTexture(rectFifth, texButtonActiveDown);
			}
			else
			{
				GUI.DrawTexture(rectFifth, texButtonPassiveDown);
			}
		}
	}

	/// <summary>
	/// flag tells whether another slot follows; if so the center texture is used, otherwise this
	/// slot closes the stack with the bottom one.
	/// </summary>
	void DrawButton(Rect rect, bool flag, bool activePassive){
		if(flag){
			if(activePassive){
				GUI.DrawTexture(rect, texButtonActiveCenter);
			}
			else
			{
				GUI.DrawTexture(rect, texButtonPassiveCenter);
			}
		}
		else
		{
			if(activePassive){
				GUI.DrawTexture(rect, texButtonActiveDown);
			}
			else
			{
				GUI.DrawTexture(rect, texButtonPassiveDown);
			}
		}	
	}	

	/// <summary>
	/// Color is a struct, so the changed copy must be assigned back to the style to take effect;
	/// alpha stays as set in Start.
	/// </summary>
	void SetTextOptions(float r, float g, float b, int size){
		colorText.r = r;
		colorText.g = g;
		colorText.b = b;
		styleText.normal.textColor = colorText;
		styleText.fontSize = size;
	}

	/// <summary>
	/// Each slot is a band between two consecutive Y bounds with strict comparisons, so a pointer
	/// exactly on a boundary highlights nothing. With height 600 and pointer y 450, the band 390 to
	/// 490 lights the second slot.
	/// </summary>
	void CheckButton(){
		if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXButtonEnd){
			if(Input.mousePosition.y < positionYButtonZero && Input.mousePosition.y > positionYButtonFirst ){
				activePassiveFirstButton = true;
			}
			else
			{
				activePassiveFirstButton = false;
			}
		}
		else
		{
			activePassiveFirstButton = false;
		}

		if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXButtonEnd){
			if(Input.mousePosition.y < positionYButtonFirst && Input.mousePosition.y > positionYButtonSecond){
				activePassiveSecondButton = true;
			}
			else
			{
				activePassiveSecondButton = false;
			}
		}
		else
		{
			activePassiveSecondButton = false;
		}

		if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXButtonEnd){
			if(Input.mousePosition.y < positionYButtonSecond && Input.mousePosition.y > positionYButtonThird){
				activePassiveThirdButton = true;
			}
			else
			{
				activePassiveThirdButton = false;
			}
		}
		else
		{
			activePassiveThirdButton = false;
		}

		if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXButtonEnd){
			if(Input.mousePosition.y < positionYButtonThird && Input.mousePosition.y > positionYButtonFourth ){
				activePassiveFourthButton = true;
			}
			else
			{
				activePassiveFourthButton = false;
			}
		}
		else
		{
			activePassiveFourthButton = false;
		}

		if(Input.mousePosition.x > 10 && Input.mousePosition.x < positionXButtonEnd){
			if(Input.mousePosition.y < positionYButtonFourth && Input.mousePosition.y > positionYButtonFifth ){
				activePassiveFifthButton = true;
			}
			else
			{
				activePassiveFifthButton = false;
			}
		}
		else
		{
			activePassiveFifthButton = false;
		}
	}

	 /// <summary>
	 /// Press handling runs first, so a slider picked on this press also follows the pointer in the
	 /// same call.
	 /// </summary>
	 void checkTouchOptions(){
		CheckRegulatorsMouseDown();
		CheckRegulatorsMouseMove();
        // && binds tighter than ||: drags end on mouse release, or when no touch is down while
        // isTouch is still set.
        if (Input.GetMouseButtonUp(0) || Input.touchCount == 0 && isTouch)
        {
			musicRegulator = false;
			soundRegulator = false;
        }
	}

	void CheckRegulatorsMouseDown(){
		// Hit tests flip GUI y into input space as Screen.height minus y. With height 600 the
		// music knob row (GUI y 130, 50 tall) becomes input y 420 to 470; x reaches one knob width
		// past the end.
		if(Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			if(Input.mousePosition.x > xStartCoordinateButton
			   && Input.mousePosition.x < xEndCoordinateButton + Screen.height/12)
			{
				if(Input.mousePosition.y < Screen.height - yCoordinateMusicButton
				   && Input.mousePosition.y >  Screen.height - (yCoordinateMusicButton + Screen.height/12))
				{
					// Selecting one slider clears the other, so only one follows the pointer.
					musicRegulator = true;
					soundRegulator = false;
				}
			}

			if(Input.mousePosition.x > xStartCoordinateButton
			   && Input.mousePosition.x < xEndCoordinateButton + Screen.height/12)
			{
				if(Input.mousePosition.y < Screen.height - yCoordinateSoundButton
				   && Input.mousePosition.y >  Screen.height - (yCoordinateSoundButton + Screen.height/12))
				{
					soundRegulator = true;
					musicRegulator = false;
				}
			}

			// Past the end the value clamps to 100; otherwise it comes from the pointer offset,
			// e.g. x 555 gives (555 - 360) / 3.9 = 50 on a 900-wide screen.
			if(Input.mousePosition.x > xEndCoordinateButton)
			{
				if(musicRegulator)
				{
					MusicOption = 100;
					rectMusicRegulatorButton.x = xEndCoordinateButton;
					rectMusicUseLine.width = onePercent*MusicOption + rectMusicRegulatorButton.width/2.5f;
				}

				if(soundRegulator)
				{
					SoundOption = 100;
					rectSoundRegulatorButton.x = xEndCoordinateButton;
					rectSoundUseLine.width = onePercent*SoundOption + rectSoundRegulatorButton.width/2.5f;
				}


			}
			else
			{
				if(musicRegulator)
				{
					MusicOption = (int)((Input.mousePosition.x - xStartCoordinateButton)/onePercent);
					// The knob follows the pointer x directly, not the truncated percentage.
					rectMusicRegulatorButton.x = Input.mousePosition.x;
					rectMusicUseLine.width = onePercent*MusicOption + rectMusicRegulatorButton.width/2.5f;
				}

				if(soundRegulator)
				{
					SoundOption = (int)((Input.mousePosition.x - xStartCoordinateButton)/onePercent);
					rectSoundRegulatorButton.x = Input.mousePosition.x;
					rectSoundUseLine.width = onePercent*SoundOption + rectSoundRegulatorButton.width/2.5f;
				}
			}
		}
	}

	void CheckRegulatorsMouseMove(){
		// While held, the active slider tracks the pointer inside the range and clamps to 0 before
		// the start or 100 past the end. A pointer exactly on either end matches no branch and
		// leaves the value unchanged.
		if(Input.GetMouseButton(0) || Input.touchCount > 0 )
		{
			if(Input.mousePosition.x > xStartCoordinateButton && Input.mousePosition.x < xEndCoordinateButton)
			{
				if(musicRegulator)
				{
					MusicOption = (int)((Input.mousePosition.x - xStartCoordinateButton)/onePercent);
					rectMusicRegulatorButton.x = Input.mousePosition.x;
					rectMusicUseLine.width = onePercent*MusicOption + rectMusicRegulatorButton.width/2.5f;
				}
				
				if(soundRegulator)
				{
					SoundOption = (int)((Input.mousePosition.x - xStartCoordinateButton)/onePercent);
					rectSoundRegulatorButton.x = Input.mousePosition.x;
					rectSoundUseLine.width = onePercent*SoundOption + rectSoundRegulatorButton.width/2.5f;
				}
			}
			if(Input.mousePosition.x < xStartCoordinateButton)
			{
				if(musicRegulator)
				{
					MusicOption = 0;
					rectMusicRegulatorButton.x = xStartCoordinateButton;
					// At zero the fill is hidden entirely rather than keeping the knob-width
					// extra.
					rectMusicUseLine.width = 0;
				}
				
				if(soundRegulator)
				{
					SoundOption = 0;
					rectSoundRegulatorButton.x = xStartCoordinateButton;
					rectSoundUseLine.width = 0;
				}
			}	
			if(Input.mousePosition.x > xEndCoordinateButton)
			{				
				if(musicRegulator)
				{
					MusicOption = 100;
					rectMusicRegulatorButton.x = xEndCoordinateButton;
					rectMusicUseLine.width = onePercent*MusicOption + rectMusicRegulatorButton.width/2.5f;
				}
				
				if(soundRegulator)
				{
					SoundOption = 100;
					rectSoundRegulatorButton.x = xEndCoordinateButton;
					rectSoundUseLine.width = onePercent*SoundOption + rectSoundRegulatorButton.width/2.5f;
				}			
			}	

        }	
	}

	/// <summary>
	/// Shows the end screen at once; both overloads set menuType 5 and the static endGame flag.
	/// </summary>
	public void EndGame(bool win){
        timerEndGame = 0;
        winLose = win;
        endGame = true;
		menuType = 5;
	}

	/// <summary>
	/// time is the delay in seconds before the end screen draws.
	/// </summary>
	public void EndGame(bool win, float time){
		timerEndGame = time;
		winLose = win;
		endGame = true;
		menuType = 5;
	}

	/// <summary>
	/// Slider percentages, default 50; being static they are readable without a Menu reference.
	/// </summary>
	public static int GetMusicVolume(){
		return MusicOption;
	}

	public static int GetSoundVolume(){
		return SoundOption;
	}
	public static int GetMusicType(){
		return MusicType;
	}
	public static bool GetEndGame(){
		return endGame;
	}

	/// <summary>
	/// Affects every Menu, since the flag is static.
	/// </summary>
	public static void EnablePrintMenu(){
		enablePrintMenu = true;
	}

	public static void DisablePrintMenu(){
		enablePrintMenu = false;
	}
}
