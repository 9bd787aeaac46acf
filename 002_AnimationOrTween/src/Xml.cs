/*
 * Saves a value of type T as UTF-8 XML through XmlSerializer and reads it back from a file or from
 * a Unity Resources text asset. Write deletes any existing file and writes fresh text; Read
 * returns default(T) when the file is missing. The reader and writer live in fields that each call
 * opens and closes, so one instance should not run two calls at once.
 */
using UnityEngine;
using System.IO;

using System.Xml;
using System.Xml.Serialization;

public class Xml<T>
{
	private StreamWriter	_writer;
	private TextReader		_reader;

	//--------------------------
	public bool Write(string tPath, string tFileName, T pData)
	{
		// The write always reports true; an I/O or serializer error throws instead of returning
		// false.
		OpenSaveFileForWrite(tPath,tFileName);
		WriteData(pData);
		_writer.Close();

		return true;
	}
	
	public T Read(string tPath, string tFileName)
	{
		if(!OpenSaveFileForRead(tPath,tFileName))
			return default(T);

		T pData = DeserializeGame(_reader);
		_reader.Close();

		return pData;
	}

	public T ReadFromResources (string tPath)
	{
		TextAsset t = (TextAsset)Resources.Load(tPath);

		_reader = new StringReader(t.text);

		T pData = DeserializeGame(_reader);
		_reader.Close();	

		return pData;
	}

	private void OpenSaveFileForWrite(string tPath, string tFileName)
	{
		FileInfo file = new FileInfo(tPath + "/" + tFileName);

		if (!file.Exists)
		{
			_writer = file.CreateText();
		}
		else
		{
			file.Delete();
			_writer = file.CreateText();
		}
	}
		
	private bool OpenSaveFileForRead(string tPath, string tFileName)
	{
		FileInfo file = new FileInfo(tPath + "/" + tFileName);
		if(!file.Exists)
		{
			Debug.Log ("Found File:" + file.FullName);
			return false;
		}
		
		_reader = file.OpenText();
		return true;
	}
	
	private void WriteData(T pData)
	{
		string t = SerializeGame(pData) ;
		Debug.Log("Game Sequence looks like:" + t);
		_writer.Write(t);
	}

	private string SerializeGame(T pArr)
	{
		string returnString = null;
		// Serializes into memory first and decodes the bytes as UTF-8 to get the string that
		// WriteData logs and writes.
		MemoryStream stream = new MemoryStream();

		XmlSerializer Serializer = new XmlSerializer(typeof(T));

		XmlTextWriter textWriter = new XmlTextWriter(stream, System.Text.Encoding.UTF8);

		Serializer.Serialize(textWriter, pArr);

		stream = (MemoryStream)textWriter.BaseStream;
		returnString = UTF8ByteArrayToString(stream.ToArray());

		return returnString;
	}

	private T DeserializeGame(TextReader file)
	{
		XmlSerializer Serializer = new XmlSerializer(typeof(T));
		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, XmlReader fetches no external entities or DTDs named in the file.
		settings.XmlResolver = null;
		
		T t;
		// A malformed file throws, and the file is closed all the same.
		try
		{
			// Reads through the _reader field, not the file parameter; the two are the same object
			// at both call sites.
			t = (T)Serializer.Deserialize(XmlReader.Create(_reader, settings));
		}
		finally
		{
			_reader.Close();
		}

		return t;
	}

	private string UTF8ByteArrayToString(byte[] characters) 
	{      

		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		string returnString = encoding.GetString(characters);
		return returnString; 
	}      
	
	private byte[] StringToUTF8ByteArray(string pXmlString) 
	{
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray; 
	}
}
