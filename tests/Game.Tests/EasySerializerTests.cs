/*
 * Writes a small serializable object to a temporary file with EasySerializer, reads it back and
 * compares its fields, then checks that reading a file that does not exist gives null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EasySerializerTests
{
	[Serializable]
	public class Progress
	{
		public int Level;
		public List<string> Names = new List<string>();
	}

	[Fact]
	public void WrittenObjectReadsBackFromItsFile()
	{
		// A fresh GUID in the file name keeps this run from reading a file left by another run.
		string path = Path.Combine(Path.GetTempPath(), "easy-" + Guid.NewGuid() + ".bin");
		Progress written = new Progress { Level = 7 };
		written.Names.Add("Warsaw");
		EasySerializer.SerializeObjectToFile(written, path);

		Progress read = (Progress)EasySerializer.DeserializeObjectFromFile(path);

		Assert.Equal(7, read.Level);
		Assert.Equal(new[] { "Warsaw" }, read.Names);
		Assert.Null(EasySerializer.DeserializeObjectFromFile(path + ".missing"));
		File.Delete(path);
	}
}
