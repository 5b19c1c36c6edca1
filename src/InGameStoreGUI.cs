using UnityEngine;
using System.Collections.Generic;

public class InGameStoreGUI
{
	public InGameStoreGUI(string storeName, string guiGroup, object arg3, EvilGuiComponent.EvilGuiEvent next, EvilGuiComponent.EvilGuiEvent back) { throw new System.NotImplementedException(); }
	public void drawGui() { throw new System.NotImplementedException(); }
	public void destroyGUI(bool immediate) { throw new System.NotImplementedException(); }
}
