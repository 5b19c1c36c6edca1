using UnityEngine;
using System.Collections.Generic;

public class EvilGui
{
	public static EvilGui Self { get { throw new System.NotImplementedException(); } }
	public static EvilGui instance() { throw new System.NotImplementedException(); }
	public EvilGuiSkin getSkin(string skinName) { throw new System.NotImplementedException(); }
	public void destroyGui(string groupName) { throw new System.NotImplementedException(); }
	public void destroyGuiComponent(string groupName, string componentName) { throw new System.NotImplementedException(); }
	public T getComponent<T>(string componentName) { throw new System.NotImplementedException(); }
}
