using UnityEngine;
using System.Collections.Generic;

public class CatalogManager
{
	public static CatalogManager Self { get { throw new System.NotImplementedException(); } }
	public string this[string key] { get { throw new System.NotImplementedException(); } }
}
