/*
 * XML save and load for one file path and object. ScoreListElem is registered as an extra type so
 * an ArrayList of them can be written and read back.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Gapple
{
	public class Serializer
	{
		private String Path;
		private object Object;
		private XmlSerializer internalSerializer;

		public Serializer(String path, object obj)
		{
			Path=path;	
			Object = obj;
			Type[] types = {typeof(ScoreListElem)};

			internalSerializer = new XmlSerializer(obj.GetType(), types);
		}

		public void Serialize()
		{
			using (FileStream fileStream = new FileStream(Path, FileMode.Create))
				internalSerializer.Serialize(fileStream, Object);
		}

		/// <summary>
		/// Uses the serializer built for the constructor's object, so obj must be of that type.
		/// </summary>
		public void Serialize(String path, object obj)
		{
			using (FileStream fileStream = new FileStream(path, FileMode.Create))
				internalSerializer.Serialize(fileStream, obj);
		}

		public object Deserialize()
		{
			object result;
			// FileMode.Open throws if the file does not exist; saving uses Create, which
			// overwrites.
			using (FileStream fileStream = new FileStream(Path, FileMode.Open))
				result = internalSerializer.Deserialize(fileStream);
			return result;
		}

		public static object Deserialize(String path, String typeName)
		{
			// The name must be namespace-qualified, as in Gapple.GameState.
			Type type = Type.GetType(typeName);
			Type[] types = {typeof(ScoreListElem)};
			XmlSerializer serializer = new XmlSerializer(type, types);
			object result;
			using (FileStream fileStream = new FileStream(path, FileMode.Open))
				result = serializer.Deserialize(fileStream);
			return result;
		}
	}
}
