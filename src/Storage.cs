using System.IO;
using System.Xml.Serialization;

public static class Storage
{
	/// <summary>
	/// The value as XML text.
	/// </summary>
	public static string SerializeToString(object value)
	{
		using (var writer = new StringWriter())
		{
			new XmlSerializer(value.GetType()).Serialize(writer, value);
			return writer.ToString();
		}
	}
}
