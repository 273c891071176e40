/*
 * Looks up UI strings by element name in XML text assets loaded from Resources. It tries the asset
 * named for the device's system language first. It falls back to the default TextStrings asset
 * when that asset or the requested element is missing. Every call loads and parses the XML again.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public static class TextManager 
{
	public static string GetText(string textNode)
	{
		TextAsset lang = (TextAsset) Resources.Load("TextStrings" + Application.systemLanguage);
		if(lang == null)
			lang = GetDefaultLanguage();
	
		XmlNode nodeInstance  = GetTextNode(textNode, lang);
		
		if(nodeInstance == null)
		{
			lang = GetDefaultLanguage();
			nodeInstance  = GetTextNode(textNode, lang);
		}
		
		// If the element is missing from the default asset as well, nodeInstance is null and this
		// line throws.
		return nodeInstance.InnerXml;
	}
	
	public static ArrayList GetTextArray(string textNode)
	{
		TextAsset lang = (TextAsset) Resources.Load("TextStrings" + Application.systemLanguage);
		if(lang == null)
			lang = GetDefaultLanguage();

		XmlNode nodeInstance  = GetTextNode(textNode, lang);
		if(nodeInstance == null)
		{
			lang = GetDefaultLanguage();
			nodeInstance  = GetTextNode(textNode, lang);
		}

		ArrayList textsInNodes = new ArrayList();
		foreach (XmlNode node in nodeInstance.ChildNodes)
		{
			textsInNodes.Add(node.InnerXml);
		}
		return textsInNodes;
	}
	
	static TextAsset GetDefaultLanguage()
	{
		return  (TextAsset) Resources.Load("TextStrings");
	}
	
	static XmlNode GetTextNode(string textNode, TextAsset textAsset)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(textAsset.text);
		// Expects a root resources element whose direct child with the given name holds the text,
		// or for arrays, one child per entry.
		return document["resources"][textNode];
	}
}
