/*
 * Loads settings from conf.xml and stores them in public fields. If the file or any expected
 * element is missing, a built-in default document is used instead. Read must run before Save,
 * because Save writes through the document that Read loaded. Read also pushes ResetZ into
 * ObjReader.use.objPosition.z. Save writes back only the volume, as a 0–100 integer.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class ConfXML
{
	/// <summary>
	/// The path points one directory above Application.dataPath.
	/// </summary>
	public string XMLfileName = Application.dataPath+"/../conf.xml";
	public bool AutoStart 	= true;				// 自動再生
	public bool Loop 		= true;				// ループ再生
	public float volume		= 0.5f;

	public float interval;						// スライドショーのだめ
	public float ResetZ;						// Zの初期値

	public bool UsePulfrich3D = true;			// ３Ｄ

	XmlDocument xml;

	public static void print(System.Object message)
	{
		Debug.Log (message);
	}

	public void Read()
	{
		xml = new XmlDocument();
		// With no resolver, loading does not fetch external DTDs or entities.
		xml.XmlResolver = null;
		// conf.xml読み込み
		if(File.Exists(XMLfileName))
			xml.Load( XMLfileName);

		else
		{
			MakeXML();
		}


		// .Net Frameではノードを探すのに XPath 式を使わなければならないらしい
		// ルートの直下にあるエレメントもフルパスで記載しなければならない

		XmlNode node = xml.DocumentElement.SelectSingleNode("Volume");
		// A missing element makes MakeXML replace the whole loaded document with defaults. Fields
		// already read keep their values, later lookups read the defaults, and the file on disk is
		// untouched until Save.
		if (node == null)
		{
			MakeXML ();

			node = xml.DocumentElement.SelectSingleNode ("Volume");
		}


		print("Volume value ="+ ((XmlElement)node).GetAttribute("value"));
		// The file stores a 0–100 percentage, so value '50' becomes 0.5f. Non-numeric text makes
		// Convert throw FormatException.
		volume = Convert.ToSingle(((XmlElement)node).GetAttribute("value"))/100;


		node = xml.DocumentElement.SelectSingleNode("AutoStart");
		if (node == null)
		{
			MakeXML ();

			node = xml.DocumentElement.SelectSingleNode ("AutoStart");
		}
		print("AutoStart value ="+ ((XmlElement)node).GetAttribute("value"));
		AutoStart = Convert.ToBoolean(((XmlElement)node).GetAttribute("value"));

		node = xml.DocumentElement.SelectSingleNode("Loop");
		if (node == null)
		{
			MakeXML ();

			node = xml.DocumentElement.SelectSingleNode ("Loop");
		}
		print("Loop value ="+ ((XmlElement)node).GetAttribute("value"));
		Loop = Convert.ToBoolean(((XmlElement)node).GetAttribute("value"));

		node = xml.DocumentElement.SelectSingleNode("ResetZ");
		if (node == null)
		{
			MakeXML ();

			node = xml.DocumentElement.SelectSingleNode ("ResetZ");
		}
		print("ResetZ value ="+ ((XmlElement)node).GetAttribute("value"));
		ResetZ = Convert.ToSingle(((XmlElement)node).GetAttribute("value"));
		// This writes the start Z into shared ObjReader state as soon as it is read.
		ObjReader.use.objPosition.z=ResetZ;
		
		//---------------
		// スライドショー
		//---------------
		node = xml.DocumentElement.SelectSingleNode("SlideShow");
		if (node == null)
		{
			MakeXML ();

			node = xml.DocumentElement.SelectSingleNode ("SlideShow");
		}
		print("interval value ="+ ((XmlElement)node).GetAttribute("interval"));

		interval = Convert.ToSingle(((XmlElement)node).GetAttribute("interval"));
		// Any interval under 1, including 0 or a negative value, is replaced with 999.
		if(interval < 1)
		{
			interval = 999;
		}

		//------
		// 3D
		//------
		node = xml.DocumentElement.SelectSingleNode("UsePulfrich3D");
		if (node == null)
		{
			MakeXML ();
			
			node = xml.DocumentElement.SelectSingleNode ("UsePulfrich3D");
		}

		print("UsePulfrich3D value ="+ ((XmlElement)node).GetAttribute("value"));							
		UsePulfrich3D = Convert.ToBoolean(((XmlElement)node).GetAttribute("value"));

	}

	/// <summary>
	/// Only the Volume attribute is updated. The cast truncates, so 0.555 becomes 55. If Read fell
	/// back to defaults, this writes the whole default document out as the file.
	/// </summary>
	public void Save()
	{
		XmlNode node = xml.DocumentElement.SelectSingleNode("Volume");

		int vol = (int)(volume *100);
		((XmlElement)node).SetAttribute("value", vol.ToString());

		xml.Save(XMLfileName);
	}

	void MakeXML()
	{
		string XMLDAT = 
			"<?xml version='1.0' encoding='utf-8'?>\r\n"+
				"<root>\r\n"+
				"  <!-- 0～100 -->\r\n"+
				"  <Volume value='50' />\r\n"+
				"  <AutoStart value='true' />\r\n"+
				"  <Loop value='true' />\r\n"+
				"  <ResetZ value='11' />\r\n"+
				"	<!-- 15sec -->\r\n"+
				"  <SlideShow interval='15' />\r\n"+
				"<UsePulfrich3D value='true' />\r\n"+
				"</root>";
		
		xml.LoadXml(XMLDAT);

	}
}

/// <summary>
/// A plain pair of integer coordinates.
/// </summary>
struct POINT { public int x; public int y; public POINT(int x, int y) { this.x = x; this.y = y; } }
