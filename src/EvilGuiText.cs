/*
 * Text-entry widget built from a background panel, a label showing the entered text, and a "_"
 * label that blinks as a cursor, aligned bottom-right to the text label. Focus is claimed from
 * InputDirector under "EvilGuiText_" plus the name, and each focus also opens an on-screen
 * keyboard. While focused, onInputUpdate feeds typed characters and keyboard text through
 * applyInput, updates the label, raises arrow-key events and blinks the cursor through tm. While
 * unfocused, it keeps the cursor hidden. An Enter character unfocuses the widget and raises
 * onPressEnter.
 */
using UnityEngine;
using System;
using KopiLua;

public class EvilGuiText : EvilGuiComponent
{
    public EvilGuiPanel panelScript;
    public EvilGuiLabel labelScript;
    public EvilGuiLabel cursorScript;
    public TimedExecution tm;
    public TouchScreenKeyboard virtualKeyboard;

    public TextMesh textmesh;

    /// <summary>
    /// Holds the entered text apart from the label, which only displays it; getText returns this
    /// field.
    /// </summary>
    public string text = String.Empty;

    /// <summary>
    /// applyInput drops ordinary characters once the text reaches this length, but backspace and
    /// Enter still take effect.
    /// </summary>
    public int maxChars = 100;

    public EvilGuiText()
    {

    }

  	public static EvilGuiText create(string name, string labeltext, float x, float y, float w, float h)
	{
		return EvilGuiText.create(name, labeltext, x, y, w, h, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
    public static EvilGuiText create(string name, string labeltext, float x, float y, float w, float h, EvilGuiComponent parentComponent)
    {
        return EvilGuiText.create(name, labeltext, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
    }
	
    public static EvilGuiText create(string name, string labeltext, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
    {

        GameObject thegui = new GameObject();
        EvilGui evilgui = EvilGui.instance();

        EvilGuiText script = (EvilGuiText)thegui.AddComponent("EvilGuiText");
        
        script.setName(name);

        
        script.attachTransform = script.transform;  
        script.register(parentComponent);

        // Only the outer component gathers clicks; the panel, label and cursor have it turned off.
        script.gatherClicks = true;
       

        EvilGuiSkin textoptions = evilgui.getSkin("EvilGuiText");

        script.panelScript = EvilGuiPanel.create(name + "_frame", 0, 0, w, h, script, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
        script.panelScript.gatherClicks = false;
        
        // The label sits inside the panel, offset by the "EvilGuiText" skin's text padding.
        script.labelScript = EvilGuiLabel.create(name + "_label", labeltext, textoptions.normal.textHorizontalPadding, textoptions.normal.textVerticalPadding, script.panelScript, textoptions.normal.textVerticalAlign, textoptions.normal.textHorizontalAlign);
        script.labelScript.gatherClicks = false;
        
        script.labelScript.setSkin("EvilGuiText");


        script.labelScript.setAlignment(EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);


        // The cursor is a child of the text label, shifted left by the horizontal padding, and is
        // aligned to the label's bottom right.
        script.cursorScript = EvilGuiLabel.create(name + "_label_cursor", "_", -textoptions.normal.textHorizontalPadding, textoptions.normal.textVerticalPadding, script.labelScript);
        script.cursorScript.gatherClicks = false;
        

        script.cursorScript.setSkin("EvilGuiText");

        script.cursorScript.setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
        
        script.evilgui = evilgui;

        script.w = w;
        script.h = h;
        script.x = x;
        script.y = y;

        script.verticalAlign = verticalAlign;
        script.horizontalAlign = horizontalAlign;

        script.tm = new TimedExecution();

        return script;
    }

    public override void onSkinChange(string skinName)
    {
        labelScript.setSkin(skinName);
        panelScript.setSkin(skinName);
        cursorScript.setSkin(skinName);

        cursorScript.setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
        // Re-derives the cursor offset from the new skin's padding, matching the offset used at
        // creation.
        cursorScript.x = -cursorScript.skin.normal.textHorizontalPadding;
    }

    public string getText()
    {
        return text;
    }

    public void setText(string _text)
    {
        labelScript.setText(_text);
        text = _text;

        // Blank or whitespace-only text zeroes the label's width fields so it takes no room.
        if (_text.Trim() == String.Empty)
        {
            labelScript.w = 0;
            labelScript.rw = 0;
        }
        this.refresh();
    }
	
	public override void onInputUpdate()
	{
		if (hasfocus)
		{
			string input = InputDirector.getInputString("EvilGuiText_" + name);
			
			if (virtualKeyboard != null)
			{
				// While the on-screen keyboard is open, its text replaces text entirely but still
				// passes through applyInput for the length limit and control characters.
				if (virtualKeyboard.active)
				{
					text = String.Empty;
					
					applyInput(ref text, virtualKeyboard.text);
					
					// When the keyboard reports done, a newline is applied, which unfocuses the
					// widget and raises onPressEnter. The reference is then dropped so the
					// keyboard is not read again.
					if (virtualKeyboard.done)
					{
						applyInput(ref text, "\n");
						virtualKeyboard = null;
						}
					
					this.labelScript.setText(text);
				}
			}
			
			if (InputDirector.getKeyUp("EvilGuiText_" + name, KeyCode.UpArrow))
				this.dispatchEvent("onUpArrow", Vector3.zero, this);
			
			if (InputDirector.getKeyUp("EvilGuiText_" + name, KeyCode.DownArrow))
				this.dispatchEvent("onDownArrow", Vector3.zero, this);
			
			
			if (input != null && input.Length > 0)
			{
				applyInput(ref text, input);
				input = String.Empty;
				
				labelScript.setText(text);
				this.refresh();
			}
			
			// Blinks the cursor by alternating cursorUp and cursorDown.
			tm.ToggleEvery(500, Time.deltaTime, cursorUp, cursorDown);
		}
		else
		{
			this.cursorDown();
		}
	}

    protected override void _onFocus()
    {
        InputDirector.getFocus("EvilGuiText_" + name);
        // Every focus opens a new on-screen keyboard, which starts from the text already held.
        virtualKeyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, false, true);
    }

    protected override void _onLostFocus()
    {
        InputDirector.releaseFocus("EvilGuiText_" + name);
    }

    public void unsetFocus()
    {
        this._onLostFocus();
    }

    public void setFocus()
    {
        this._onFocus();
    }

    private void cursorUp()
    {
        cursorScript.renderer.material.color = actualState.textColor;
    }

    private void cursorDown()
    {
        // Alpha 0 hides the cursor without removing it.
        cursorScript.renderer.material.color = new Color(actualState.textColor.r, actualState.textColor.g, skin.normal.textColor.b, 0.0f);
    }

    /// <summary>
    /// Edits actual in place and also returns it. A tab stops processing and discards the rest of
    /// input. For example, actual "ab" with input "c\bd" becomes "abc", then "ab", then "abd".
    /// </summary>
    protected string applyInput(ref string actual, string input)
    {
        foreach (char c in input)
        {
            if (c == '\t')
                return actual;
            if (c == 8)
            { // BACKSPACE
                if (actual.Length == 0)
                    continue;
                actual = actual.Substring(0, actual.Length - 1);
            }
            else if (c == '\n' || c == '\r')
            {
                // The Enter character is not stored, and the loop continues with any characters
                // after it.
                this.unfocus(panelScript);
                this.dispatchEvent("onPressEnter", Vector3.zero, this);
            }
            else if (actual.Length < maxChars)
            {
                actual += c;
            }
        }

        return actual;
    }

   

}
