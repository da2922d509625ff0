using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

/// <summary>
/// Easy serializer.
/// </summary>
public class EasySerializer
{
	/// <summary>
	/// Serializes the object to file.
	/// </summary>
	/// <param name="serializableObject">Serializable object (has to be marked as Serializable attribute)</param>
	/// <param name="filePath">File path</param>
	public static void SerializeObjectToFile(object serializableObject, string filePath)
	{
		// Make sure we use .NET serialization
		SetEnvironmentVariables();
		
		// FileMode.Create truncates an existing file. If Serialize throws, the stream is not
		// closed.
		Stream saveStream = File.Open(filePath, FileMode.Create);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		// The binder maps types to the running assembly, so saved data still resolves after the
		// assembly's version changes.
		binaryFormatter.Binder = new VersionDeserializationBinder();
		binaryFormatter.Serialize(saveStream, serializableObject);
		saveStream.Close();
	}

	/// <summary>
	/// Deserializes the object from file.
	/// </summary>
	/// /// <returns>The deserialized object</returns>
	/// <param name="filePath">File path</param>
	public static object DeserializeObjectFromFile(string filePath)
	{
		// If file doesn't exist we return null.
		if (!File.Exists(filePath))
		{
			// Returns null for a missing file. It also returns null if the file disappears between
			// the check and the open.
			return null;
		}
		
		// Make sure we use .NET serialization
		SetEnvironmentVariables();
		
		Stream openFileStream = null; 
		
		try
		{
			openFileStream = File.Open(filePath, FileMode.Open);
		}
		catch(FileNotFoundException)
		{
			return null;
		}
		
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		binaryFormatter.Binder = new VersionDeserializationBinder();
		// Throws on a corrupt or incompatible file; the stream is closed either way.
		object saveData;
		try
		{
			saveData = binaryFormatter.Deserialize(openFileStream);
		}
		finally
		{
			openFileStream.Close();
		}

		return saveData;
	}
	
	private static void SetEnvironmentVariables()
	{
		// SetEnvironmentVariable is obsolete, but Windows Phone requires this instead of AppDomain.SetData.
		#pragma warning disable 618
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		#pragma warning restore 618
	}

}

/// <summary>
/// Ignores the assembly name recorded in the stream and resolves each type against the executing
/// assembly instead.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
	public override Type BindToType( string assemblyName, string typeName) 
	{
		// Returns null when either name is empty, which leaves the choice of type to the
		// formatter.
		if ( !string.IsNullOrEmpty( assemblyName) && !string.IsNullOrEmpty( typeName)) 
		{
			Type typeToDeserialize = null;
			
			assemblyName = Assembly.GetExecutingAssembly().FullName;
			
			// Get the type using the typeName and assemblyName
			typeToDeserialize = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize;
		}
		
		return null;
	}
}
