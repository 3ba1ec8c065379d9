/*
 * Checks NativeLocale, NativeStorage and VersionCheck against an activity with package
 * com.example.tests and version 2.3.4, which the constructor makes current before each test.
 */
using System.Globalization;
using System.IO;
using android.app;
using com.unity3d.player;
using Xunit;

public class AndroidHelperTests
{
	private readonly Activity activity = new Activity("com.example.tests", "2.3.4");

	public AndroidHelperTests()
	{
		UnityPlayer.currentActivity = activity;
	}

	[Fact]
	public void LocaleComesFromTheCurrentCulture()
	{
		// ja-JP is a specific culture, so the country comes back as JP instead of empty.
		CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
		Assert.Equal("ja", NativeLocale.GetLanguage());
		Assert.Equal("JP", NativeLocale.GetCountry());
	}

	[Fact]
	public void StorageIsListedAndDeletedInTheFilesFolder()
	{
		string path = NativeStorage.GetInternalStoragePath();
		Assert.Equal(activity.getFilesDir(), path);
		// Emptying first matters because the files folder lives under the temp folder and keeps
		// files from earlier runs and other tests, such as the from.txt written in
		// CopyFileCopiesOrReturnsFalse.
		NativeStorage.DeleteStorage();
		File.WriteAllText(Path.Combine(path, "save.txt"), "1");
		Directory.CreateDirectory(Path.Combine(path, "sub"));
		File.WriteAllText(Path.Combine(path, "sub", "a.txt"), "2");

		// Entries come sorted ordinally, with folders ending in '/'; Replace drops \r so the check
		// also holds where newlines are \r\n.
		Assert.Equal("save.txt\nsub/\n", MajinTests.Capture(() => NativeStorage.CheckStorageList()).Replace("\r", ""));
		Assert.Equal("a.txt\n", MajinTests.Capture(() => NativeStorage.CheckStorageList("sub")).Replace("\r", ""));
		Assert.Equal("", MajinTests.Capture(() => NativeStorage.CheckStorageList("")));

		NativeStorage.DeleteStorage("sub");
		Assert.False(Directory.Exists(Path.Combine(path, "sub")));
		Assert.True(File.Exists(Path.Combine(path, "save.txt")));
		NativeStorage.DeleteStorage();
		// The folder itself stays and only its contents go.
		Assert.Empty(Directory.GetFileSystemEntries(path));
		Assert.True(Directory.Exists(path));
	}

	[Fact]
	public void CopyFileCopiesOrReturnsFalse()
	{
		string path = NativeStorage.GetInternalStoragePath();
		File.WriteAllText(Path.Combine(path, "from.txt"), "data");
		Assert.True(NativeStorage.CopyFile(Path.Combine(path, "from.txt"), Path.Combine(path, "to.txt")));
		Assert.Equal("data", File.ReadAllText(Path.Combine(path, "to.txt")));
		// A missing source gives false rather than an exception.
		Assert.False(NativeStorage.CopyFile(Path.Combine(path, "missing.txt"), Path.Combine(path, "other.txt")));
	}

	[Fact]
	public void AndroidVersionIsTheDevicesApiLevel()
	{
		Assert.Equal(android.os.Build.VERSION.SDK_INT, NativeStorage.GetAndroidVersion());
	}

	[Fact]
	public void AppVersionNameIsTheActivitysVersionName()
	{
		Assert.Equal("2.3.4", VersionCheck.GetAppVersionName_Android());
	}
}
