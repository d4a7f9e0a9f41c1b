/*
 * Checks that CSVTableReader splits one text into named tables, whether its lines end in CRLF or
 * LF: the header row is skipped, a quoted comma stays in its field, blank lines are dropped, short
 * rows are padded with null, and an unknown table name gives an empty list.
 */
using System.Collections.Generic;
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
}
