/*
 * Drives the in-game overlay drawn with Unity's immediate-mode GUI: a top bar with lives, level
 * and moves-left counters, and a bottom bar with menu, undo and hint buttons. InitializeGUI must
 * run once the board, its theme and its current level exist, because it reads screen areas, theme
 * textures and localized strings from them. Update slides both bars in from off-screen, and OnGUI
 * draws them at their current offsets on every GUI event. Other scripts start and stop a pulsing
 * overlay on the undo or hint button through the Start/Stop methods, and those overlays share one
 * alpha value.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts reach this component through it; if more than one
    /// instance exists, the last one to wake replaces the earlier ones.
    /// </summary>
    public static InGameGUI instance;
    Texture2D topBackGroundImage;
    Texture2D bottomBackGroundImage;
    /// <summary>
    /// Screen regions for the two bars, filled by FindGUIAreas; every rectangle in OnGUI is
    /// computed from their sizes.
    /// </summary>
    public Helper.GUIArea topGUIArea, bottomGUIArea;

    public GUIStyle undoStyle, hintStyle, pauseStyle, textStyle, titleStyle, topGameGuiPuzzle, topGameGuiMoves, textStylePuzzles, undoStyleFlash, hintStyleFlash, textStyleMenu, textMenuGui;
    public Texture2D buttonBackgroundFlash;

    float textWidth;
    /// <summary>
    /// Set to four fifths of the top bar height, so a 100-pixel bar gives 80; the undo and hint
    /// buttons are 95% of this.
    /// </summary>
    public float topButtonSize;

    public PauseMenuScript pauseScript;

    string levelText, movesLeftText, menuButtonText, hintText, undoText, livesText;

    /// <summary>
    /// Both flashes read and write the single flashAlpha/alphaTarget pair, so starting one flash
    /// restarts the fade of the other.
    /// </summary>
    public bool flashUndo, flashHint;
    float flashSpeed = 0.75f;
    float flashAlpha, alphaTarget = 1;

    /// <summary>
    /// Vertical pixel offsets of the bars from their resting places; they start at a full bar
    /// height off-screen and are eased to 0 by Update.
    /// </summary>
    float moveGuiBottom, moveGuiTop;

    void Awake()
    {
        instance = this;

    }

    /// <summary>
    /// FindGUIAreas has to come before topButtonSize, because that size is derived from
    /// topGUIArea.height.
    /// </summary>
    public void InitializeGUI()
    {
        FindGUIAreas();
        SetBackgroundImages();
        topButtonSize = topGUIArea.height * 4 / 5;

        MessageBox.instance.SetGUISize();

        textStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(textStyle.fontSize);
        undoStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(undoStyle.fontSize);
        undoStyleFlash.fontSize = Helper.FontSizeBasedOnScreenWidth(undoStyleFlash.fontSize);
        hintStyleFlash.fontSize = Helper.FontSizeBasedOnScreenWidth(hintStyleFlash.fontSize);
        hintStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(hintStyle.fontSize);
        textStyleMenu.fontSize = Helper.FontSizeBasedOnScreenWidth(textStyleMenu.fontSize);
        textMenuGui.fontSize = Helper.FontSizeBasedOnScreenWidth(textMenuGui.fontSize);

            SetTexts();
    }

    /// <summary>
    /// Reads Board.instance.currentLevel, so a level must be loaded first. In Tutorial mode
    /// levelText is not assigned here and keeps whatever value it held before.
    /// </summary>
    public void SetTexts()
    {
        pauseStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(pauseStyle.fontSize);
        undoStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(undoStyle.fontSize);
        hintStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(hintStyle.fontSize);
        pauseStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(pauseStyle.fontSize);
        textStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(textStyle.fontSize);
        titleStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(titleStyle.fontSize);
        topGameGuiPuzzle.fontSize = Helper.FontSizeBasedOnScreenWidth(topGameGuiPuzzle.fontSize);
        topGameGuiMoves.fontSize = Helper.FontSizeBasedOnScreenWidth(topGameGuiMoves.fontSize);
        textStylePuzzles.fontSize = Helper.FontSizeBasedOnScreenWidth(textStylePuzzles.fontSize);
        undoStyleFlash.fontSize = Helper.FontSizeBasedOnScreenWidth(undoStyleFlash.fontSize);
        hintStyleFlash.fontSize = Helper.FontSizeBasedOnScreenWidth(hintStyleFlash.fontSize);

        if (Board.instance.currentLevel.gameMode == GameMode.Tutorial)
        {
        }
        else
            levelText = TextManager.GetText("level")+":";

        menuButtonText = TextManager.GetText("MainMenuStr");
        movesLeftText = TextManager.GetText("movesLeft");
        hintText = TextManager.GetText("hint");
        undoText = TextManager.GetText("undo");
        livesText = TextManager.GetText("lives");
    }

    /// <summary>
    /// While the board is not paused, both offsets move toward 0 at 300 pixels per second. A
    /// 120-pixel bar therefore finishes sliding in after 0.4 s, and the slide stops wherever it is
    /// while paused.
    /// </summary>
    void Update()
    {
        if (!Board.instance.paused)
        {
            moveGuiBottom = Mathf.MoveTowards(moveGuiBottom, 0, 300 * Time.deltaTime);
            moveGuiTop = Mathf.MoveTowards(moveGuiTop, 0, 300 * Time.deltaTime);
        }
    }

    void FindGUIAreas()
    {
        topGUIArea = Helper.GetGUITop();
        bottomGUIArea = Helper.GetGUIBottom();
        
        // The bottom bar starts pushed down by its own height and the top bar pushed up by its
        // height, so both begin fully outside their areas.
        moveGuiBottom = bottomGUIArea.height;
        moveGuiTop = -topGUIArea.height;
    }

    void SetBackgroundImages()
    {
        topBackGroundImage = Board.instance.activeTheme.topBackgroundGUI;
        bottomBackGroundImage = Board.instance.activeTheme.bottomBackgroundGUI;
    }

    void OnGUI()
    {
        GUI.depth = 5;

        // The layout area is shifted by moveGuiTop, so the three counters slide together with the
        // top bar.
        GUILayout.BeginArea(new Rect(topGUIArea.UpperLeft.x, topGUIArea.UpperLeft.y + moveGuiTop, topGUIArea.width, topGUIArea.height));
        GUILayout.BeginHorizontal();
        // While paused, only flexible space is laid out, so the counters are hidden but the bars
        // and buttons are still drawn.
        if (!Board.instance.paused)
        {
            

            GUILayout.FlexibleSpace();

            // The empty label only reserves a square slot as tall as the bar and draws the style's
            // background there. Its rectangle is read back through GetLastRect, which gives a real
            // rectangle only during Repaint, hence the event check.
            GUILayout.Label("", titleStyle, GUILayout.Width(topGUIArea.height), GUILayout.Height(topGUIArea.height));
            if (Event.current.type == EventType.Repaint)
            {
                GUI.BeginGroup(GUILayoutUtility.GetLastRect());
                // Inside the group, caption and value rectangles are fractions of the bar height,
                // so they scale with the bar; with a height of 100 the caption starts at x 25 and
                // the value at x 60, both at y 57.
                GUI.Label(new Rect(topGUIArea.height * 0.25f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + livesText, textMenuGui);

                GUI.Label(new Rect(topGUIArea.height * 0.6f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + GlobalVars.instance.livesLeft, textStyleMenu);
                GUI.EndGroup();
            }

            GUILayout.FlexibleSpace();

            GUILayout.Label("", topGameGuiPuzzle, GUILayout.Width(topGUIArea.height), GUILayout.Height(topGUIArea.height));
            if (Event.current.type == EventType.Repaint)
            {
                GUI.BeginGroup(GUILayoutUtility.GetLastRect());
                GUI.Label(new Rect(topGUIArea.height * 0.25f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + levelText, textMenuGui);
                GUI.Label(new Rect(topGUIArea.height * 0.6f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + Board.instance.levelNumber, textStyleMenu);
                GUI.EndGroup();
            }

            GUILayout.FlexibleSpace();

            GUILayout.Label("", topGameGuiMoves, GUILayout.Width(topGUIArea.height), GUILayout.Height(topGUIArea.height));
            if (Event.current.type == EventType.Repaint)
            {
                GUI.BeginGroup(GUILayoutUtility.GetLastRect());
                GUI.Label(new Rect(topGUIArea.height * 0.25f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + movesLeftText, textMenuGui);
                GUI.Label(new Rect(topGUIArea.height * 0.6f, topGUIArea.height * 0.57f, topGUIArea.height * 0.285f, topGUIArea.height * 0.2f), "" + Controller.instance.movesLeft, textStyleMenu);
                GUI.EndGroup();
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

        // The top background is drawn at the screen origin at full bar size and is not shifted by
        // moveGuiTop.
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, topGUIArea.width, topGUIArea.height), topBackGroundImage, new Rect(0, 0, 1, 1));

        // Everything up to EndGroup is positioned relative to this group, which includes the slide
        // offset, so the buttons move with the bottom bar.
        GUI.BeginGroup(new Rect(bottomGUIArea.UpperLeft.x, bottomGUIArea.UpperLeft.y + moveGuiBottom, bottomGUIArea.width, bottomGUIArea.height));
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, bottomGUIArea.width, bottomGUIArea.height), bottomBackGroundImage, new Rect(0, 0, 1, 1));
        // The menu button is a square 1.3 times the bottom bar height, centred horizontally on the
        // screen; clicking it only enables pauseScript.
        if (GUI.Button(new Rect((Screen.width / 2) - ((bottomGUIArea.height * 1.3f) / 2), bottomGUIArea.height / 3.65f, bottomGUIArea.height * 1.3f, bottomGUIArea.height * 1.3f), menuButtonText, pauseStyle))
        {
            Sounds.instance.PlayClickSound();
            pauseScript.enabled = true;
        }
        // The undo button is centred in the left third of the top area's width. With width 900 and
        // topButtonSize 80, the third is 300, its centre is 150, and the 76-pixel button starts at
        // x 112.
        if (GUI.Button(new Rect(topGUIArea.width / 3 - topGUIArea.width / 3 / 2 - topButtonSize * 0.95f / 2, topGUIArea.height / 5, topButtonSize * 0.95f, topButtonSize * 0.95f), "\n" + undoText, undoStyle))
        {
            Sounds.instance.PlayClickSound();
            // Undo works when no tutorial step is active (state 0) or while the tutorial shows the
            // solution; any other tutorial state only plays the click.
            if (Controller.instance.tutorialState == 0 || Controller.instance.tutorialState == (int)TutorialState.ShowSolution)
                Controller.instance.UndoMove();
        }
        // Centred in the right third (centre 750 for width 900). Outside Tutorial mode the
        // remaining hint count sits above the caption, otherwise a blank line keeps the caption in
        // the same place.
        if (GUI.Button(new Rect(topGUIArea.width / 3 * 2 + topGUIArea.width / 3 / 2 - topButtonSize * 0.95f / 2, topGUIArea.height / 5, topButtonSize * 0.95f, topButtonSize * 0.95f),  Board.instance.currentLevel.gameMode != GameMode.Tutorial ? GlobalVars.instance.hintsLeft + "\n" + hintText : "\n" + hintText, hintStyle))
        {
            Sounds.instance.PlayClickSound();
            // A hint is requested only when no tutorial step is active.
            if (Controller.instance.tutorialState == 0)
                Controller.instance.ShowHint();
        }
        // Alpha moves toward its target at 0.75 per second and flips target at each end, so it
        // ping-pongs between 0 and 1, with each half of the cycle taking about 1.33 s.
        if (flashUndo || flashHint)
        {
            flashAlpha = Mathf.MoveTowards(flashAlpha, alphaTarget, flashSpeed * Time.deltaTime);  // animate alpha
            if (flashAlpha == 1) alphaTarget = 0; else if (flashAlpha == 0) alphaTarget = 1; 
        }
        if (flashUndo)
        {
            // The overlay repeats the button's rectangle and text in the flash style, and the
            // colour is reset to opaque afterwards so later GUI calls are not faded.
            GUI.color = new Color(1, 1, 1, flashAlpha); // set the color with the new alpha

            GUI.Label(new Rect(topGUIArea.width / 3 - topGUIArea.width / 3 / 2 - topButtonSize * 0.95f / 2, topGUIArea.height / 5, topButtonSize * 0.95f, topButtonSize * 0.95f), "\n" + undoText, undoStyleFlash);

            GUI.color = new Color(1, 1, 1, 1);
        }
        if (flashHint)
        {
            GUI.color = new Color(1, 1, 1, flashAlpha); // set the color with the new alpha

            GUI.Label(new Rect(topGUIArea.width / 3 * 2 + topGUIArea.width / 3 / 2 - topButtonSize * 0.95f / 2, topGUIArea.height / 5, topButtonSize * 0.95f, topButtonSize * 0.95f), Board.instance.currentLevel.gameMode != GameMode.Tutorial ? GlobalVars.instance.hintsLeft + "\n" + hintText : "\n" + hintText, hintStyleFlash);

            GUI.color = new Color(1, 1, 1, 1);
        }
        GUI.EndGroup();
    }

    public void StartUndoFlash()
    {
        // Starting from alpha 0 with target 1 makes the overlay fade in from invisible.
        flashAlpha = 0;
        alphaTarget = 1;
        flashUndo = true;
    }

    public void StopUndoFlash()
    {
        // Stopping only hides the overlay; flashAlpha keeps its value until the next Start call
        // resets it.
        flashUndo = false;
    }

    public void StartHintFlash()
    {
        flashAlpha = 0;
        alphaTarget = 1;
        flashHint = true;
    }

    public void StopHintFlash()
    {
        flashHint = false;
    }
}
