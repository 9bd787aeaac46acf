/*
 * Loads a game table from XML, either from a file or from a TextAsset under Resources, into a
 * dictionary keyed by game, and serves lookups from it. Both loaders scan for row elements and
 * hand each one to ReadElement, which reads forward through the row until its closing tag. Each
 * load adds to the same table rather than replacing it.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

// 게임 테이블 정보
public class OtherGameTable : Save
{
	public OtherGameTable(savedefine.eSaveID eID) : base(eID)
	{
	}

	// Get
	// ===========================================================
	public Profile GetProfile(define.eGameKey eog)
	{
		// A missing key gives null instead of throwing.
		if(false == m_Table.ContainsKey(eog))
			return null;

		return m_Table[eog];
	}
	public Dictionary<define.eGameKey, Profile> GetTable() { return m_Table; }
	// ===========================================================

	// Method
	// ===========================================================
	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xml_ = new XmlTextReader(tPath + @"/" + tFileName);
		// With no resolver, the reader does not fetch external resources such as DTDs.
		xml_.XmlResolver = null;

		// A bad row throws, and the file is closed all the same.
		try
		{
			while(xml_.Read())
			{
				if(XmlNodeType.Element != xml_.NodeType)
					continue;

				if(0 == xml_.Name.CompareTo("row"))
					ReadElement(xml_, m_Table);
			}
		}
		finally
		{
			xml_.Close();
		}
		return true;
	}

	// Resources 에 있는 데이터로 읽기
	public bool ReadFromResources(string tPath)
	{
		// If the asset is missing or is not text, asset_ is null and the next line throws.
		TextAsset asset_ = Resources.Load(tPath) as TextAsset;
		XmlTextReader xml_ = new XmlTextReader(new StringReader(asset_.text));
		xml_.XmlResolver = null;

		uint uiCount_ = 0;
		while(xml_.Read())
		{
			if(XmlNodeType.Element != xml_.NodeType)
				continue;

			if(0 == xml_.Name.CompareTo("row"))
				ReadElement(xml_, m_Table);
		}
		
		xml_.Close();
		return true;
	}

	private void	ReadElement(XmlTextReader xr, Dictionary<define.eGameKey, Profile> pTable)
	{
		Profile tP_ = null;
		while(xr.Read())
		{
			// Row 가 끝나면 리턴
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(0 == xr.Name.CompareTo("code"))
				{
					tP_ = new Profile();

					// A code element must come before url in a row, because url writes into the
					// Profile created here. For example, <row><code>1</code><url>u</url></row>
					// adds key (eGameKey)1 with URL "u". A non-numeric code makes Parse throw, and
					// a code already in the table makes Add throw.
					tP_.m_egk =	(define.eGameKey)int.Parse(ReadText(xr));

					m_Table.Add(tP_.m_egk, tP_);
				}
				else if(0 == xr.Name.CompareTo("url"))
					tP_.m_tUrl = ReadText(xr);

				break;
			case XmlNodeType.EndElement:
				if(0 == xr.Name.CompareTo("row"))
					return;

				break;
			default:
				break;
			}
		}
	}

	// Element 안에 있는 텍스트 읽기
	private string	ReadText(XmlTextReader xr)
	{
		// Advances to the next text node and returns its value, or string.Empty if the document
		// ends first.
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			default:
				break;
			}
		}
		return string.Empty;
	}
	// ===========================================================

	public class Profile
	{
		public define.eGameKey m_egk;
		public string m_tUrl;
	}

	private Dictionary<define.eGameKey, Profile> m_Table = new Dictionary<define.eGameKey, Profile>();
}
