/*
 * Builds a window from a frame panel and a centered title label, optionally behind a full-screen
 * modal backdrop. A modal window gets a separate, unparented screen-sized panel at zorder 400 that
 * gathers clicks, while the window sits at zorder 500. The frame's transform is used as
 * attachTransform, and the frame is the window's masterComponent.
 */
using UnityEngine;
using KopiLua;

public class EvilGuiWindow : EvilGuiComponent
{
    public EvilGuiPanel panelScript;
    public EvilGuiPanel panelModalScript;

    public EvilGuiLabel titleScript;


    public EvilGuiWindow()
    {

    }

    public static EvilGuiWindow create(string name, string title, float x, float y, float w, float h, bool modal)
    {
        return EvilGuiWindow.create(name, title, x, y, w, h, modal, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
    }

    public static EvilGuiWindow create(string name, string title, float x, float y, float w, float h, bool modal, EvilGuiComponent parentComponent)
    {
        return EvilGuiWindow.create(name, title, x, y, w, h, modal, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
    }
	
    public static EvilGuiWindow create(string name, string title, float x, float y, float w, float h, bool modal, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
    {
        GameObject thegui = new GameObject();
        EvilGui evilgui = EvilGui.instance();

        EvilGuiWindow script = (EvilGuiWindow)thegui.AddComponent("EvilGuiWindow");

        script.setName(name);
        EvilGuiSkin options = evilgui.getSkin("Generic");

        if (modal)
        {
            // The modal backdrop is created without a parent and sized to the screen at the time
            // of creation.
            script.panelModalScript = EvilGuiPanel.create(name + "_windowmodalframe", 0, 0, Screen.width, Screen.height);

            script.panelModalScript.zorder = 400;
            script.panelModalScript.gatherClicks = true;
            script.panelModalScript.setSkin("Window-Modal-BG");
            script.panelModalScript.refresh();
        }

        script.zorder = 500;
        script.panelScript = EvilGuiPanel.create(name + "_windowframe", 0, 0, w, h, script);
        // attachTransform points at the frame rather than the window's own transform.
        script.attachTransform = script.panelScript.transform;

        script.register(parentComponent);

        // The title is first placed with the "Generic" skin's padding; onSkinChange repositions it
        // from the current state's padding.
        script.titleScript = EvilGuiLabel.create(name + "_title", title, options.normal.textHorizontalPadding, options.normal.textVerticalPadding, script.panelScript, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);

        script.w = w;
        script.h = h;
        script.x = x;
        script.y = y;

        script.verticalAlign = verticalAlign;
        script.horizontalAlign = horizontalAlign;

        script.setSkin("Window");

        script.panelScript.gatherClicks = false;
        script.masterComponent = script.panelScript;
        script.evilgui = evilgui;

        return script;
    }

    public void setTitle(string _title)
    {
        titleScript.setText(_title);
    }
    
    /// <summary>
    /// Forwards the skin to the frame and title and moves the title to the state's text padding.
    /// </summary>
    public override void onSkinChange(string skinName)
    {
        panelScript.setSkin(skinName);
        this.titleScript.x = actualState.textHorizontalPadding;
        this.titleScript.y = actualState.textVerticalPadding;
        this.titleScript.setSkin(skinName);
    }

   

}
