using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using PridaRix;
using Xunit;

public class InfraTests
{
	[Fact]
	public void ServerListTableSkipsHeaderAndPadsShortRow()
	{
		string text = "[ServerTable]\r\nLocation,Name,IP\r\n0,\"Asia, Tokyo\",127.0.0.1\r\n\r\n3,server_korea\r\n"
			+ "[IAPIDTable]\nKey,IOS\n7,gem_pack\n";
		CSVTableReader reader = new CSVTableReader(text);

		List<List<object>> servers = reader.GetTable("ServerTable");
		Assert.Equal(2, servers.Count);
		Assert.Equal(new object[] { "0", "Asia, Tokyo", "127.0.0.1" }, servers[0]);
		Assert.Equal(new object[] { "3", "server_korea", null }, servers[1]);
		Assert.Equal("gem_pack", reader.GetTable("IAPIDTable")[0][1]);
		Assert.Empty(reader.GetTable("ProductTable"));
	}

	[Fact]
	public void MemoryEncoderRoundTripsCurrency()
	{
		SimpleMemoryEncoder enc = new SimpleMemoryEncoder();
		foreach (uint gold in new uint[] { 0, 500, 4000000000, uint.MaxValue })
		{
			uint held = enc.Encode(gold);
			Assert.Equal(gold, enc.Decode(held));
		}
		Assert.NotEqual(500u, enc.Encode(500));
	}

	[Fact]
	public void PrefsSurviveFlushAndRestart()
	{
		// Keys the game writes, with values that leave the shared prefs as the game would.
		string oldInstallId = CustomPlayerPrefs.GetString("install_id");
		string installId = System.Guid.NewGuid().ToString("N");
		CustomPlayerPrefs.SetBool("push_noti", false);
		CustomPlayerPrefs.SetInt("data_ver", 1);
		CustomPlayerPrefs.SetString("install_id", installId);
		CustomPlayerPrefs.Flush();

		// A second run: the game and engine assemblies loaded afresh read the prefs file.
		Assembly game = new RestartContext().LoadFromAssemblyPath(typeof(CustomPlayerPrefs).Assembly.Location);
		System.Type prefs = game.GetType("PridaRix.CustomPlayerPrefs");
		Assert.Equal(false, prefs.GetMethod("GetBool").Invoke(null, new object[] { "push_noti", true }));
		Assert.Equal(1, prefs.GetMethod("GetInt").Invoke(null, new object[] { "data_ver", 0 }));
		Assert.Equal(installId, prefs.GetMethod("GetString").Invoke(null, new object[] { "install_id" }));

		CustomPlayerPrefs.SetString("install_id", oldInstallId);
		CustomPlayerPrefs.Flush();
	}

	class RestartContext : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(CustomPlayerPrefs).Assembly.Location), name.Name + ".dll");
			return (name.Name == "PridaRix" || name.Name == "Stubs") ? LoadFromAssemblyPath(path) : null;
		}
	}
}
