/*
 * Checks that MessageSerializer writes and reads back protobuf contract types: a nested save tree,
 * a saved-transactions record and a bare enum value. RoundTrip is the shared path: it serializes
 * into a memory stream, hands the written bytes back through an out parameter, rewinds and
 * deserializes as T. The transactions test also compares those bytes with the output of a fresh
 * protobuf-net model. The enum test feeds hand-written bytes straight to Deserialize to reach the
 * failing case.
 */
using System.IO;
using obritia.Game;
using obritia.Shop;
using ProtoBuf;
using Xunit;

public class MessageSerializerTests
{
	/// <summary>
	/// The bytes are taken before the rewind. Without Position = 0 the stream would sit at its end
	/// and Deserialize would find nothing left to read.
	/// </summary>
	static T RoundTrip<T>(object obj, out byte[] bytes)
	{
		MessageSerializer serializer = new MessageSerializer();
		MemoryStream s = new MemoryStream();
		serializer.Serialize(s, obj);
		bytes = s.ToArray();
		s.Position = 0;
		return (T)serializer.Deserialize(s, null, typeof(T));
	}

	[Fact]
	public void SaveTreeReadsBackEqual()
	{
		JDSaveData_v1 save = new JDSaveData_v1();
		save.gold = 1500;
		save.gem = 7;
		JDSaveData_v1.PerCharData pc = new JDSaveData_v1.PerCharData();
		pc.name = "Hero";
		pc.level = 12;
		pc.statistics = new Statistics();
		pc.statistics.goldUseSkill = 300;
		JDSaveData_v1.PerItemInfo item = new JDSaveData_v1.PerItemInfo();
		item.itemType = 1001;
		// A value near the top of the 64-bit range, so any narrowing on the way would show up in
		// the read-back.
		item.iid = ulong.MaxValue - 5;
		item.equiped = true;
		ItemOption option = new ItemOption();
		option.index = 2;
		option.val = 40;
		item.options.Add(option);
		pc.items.Add(item);
		JDSaveData_v1.PerSkillInfo skill = new JDSaveData_v1.PerSkillInfo();
		skill.skillIndex = 3;
		skill.skillLevel = 2;
		pc.skills.Add(skill);
		JDSaveData_v1.PerStageInfo stage = new JDSaveData_v1.PerStageInfo();
		stage.stageNo = 4;
		stage.normalRank = JDSaveData_v1.PerStageInfo.Rank.Gold;
		pc.stages.Add(stage);
		pc.newItemSerials.Add(9);
		save.chars.Add(pc);
		PurchaseInfo purchase = new PurchaseInfo();
		purchase.purchaseType = PurchaseInfo.Type.BuySkill;
		purchase.skill = new PurchaseInfo.SkillInfo();
		purchase.skill.useGem = true;
		save.purchases.Add(purchase);

		// Only the read-back object is checked here. The bytes are compared just in the
		// transactions test.
		byte[] bytes;
		JDSaveData_v1 back = RoundTrip<JDSaveData_v1>(save, out bytes);

		Assert.Equal(1500u, back.gold);
		Assert.Equal(7u, back.gem);
		JDSaveData_v1.PerCharData backPc = Assert.Single(back.chars);
		Assert.Equal("Hero", backPc.name);
		Assert.Equal(12u, backPc.level);
		Assert.Equal(300u, backPc.statistics.goldUseSkill);
		Assert.Equal(ulong.MaxValue - 5, backPc.items[0].iid);
		Assert.True(backPc.items[0].equiped);
		Assert.Equal(40u, backPc.items[0].options[0].val);
		Assert.Equal(2u, backPc.skills[0].skillLevel);
		Assert.Equal(JDSaveData_v1.PerStageInfo.Rank.Gold, backPc.stages[0].normalRank);
		// timeAttackRank is never set, so this checks that an untouched enum field comes back as
		// its None default.
		Assert.Equal(JDSaveData_v1.PerStageInfo.Rank.None, backPc.stages[0].timeAttackRank);
		Assert.Equal(new uint[] { 9 }, backPc.newItemSerials);
		Assert.Equal(PurchaseInfo.Type.BuySkill, back.purchases[0].purchaseType);
		Assert.True(back.purchases[0].skill.useGem);
		// Only the skill branch of the purchase was filled, so the unset resurrect member must
		// stay null rather than come back as an empty object.
		Assert.Null(back.purchases[0].resurrect);
	}

	[Fact]
	public void SavedTransactionsReadBackEqualAndMatchProtobufNetBytes()
	{
		SavedTransactions saved = new SavedTransactions();
		saved.ver = 1;
		Transaction tr = new Transaction();
		tr._state = Transaction.State.e_Verifying;
		tr._orderId = "1000000012345";
		tr._productId = "gem_100";
		tr._signature = "c2lnbmF0dXJl";
		tr._developerPayload = "";
		tr._originalJson = "";
		saved.trs.Add(tr);

		byte[] bytes;
		SavedTransactions back = RoundTrip<SavedTransactions>(saved, out bytes);

		MemoryStream expected = new MemoryStream();
		// RuntimeTypeModel.Create() builds a fresh protobuf-net model with no custom setup. Equal
		// bytes mean MessageSerializer writes the same wire format as plain protobuf-net for this
		// type.
		ProtoBuf.Meta.RuntimeTypeModel.Create().Serialize(expected, saved);
		Assert.Equal(expected.ToArray(), bytes);
		Transaction backTr = Assert.Single(back.trs);
		Assert.Equal(1u, back.ver);
		Assert.Equal(Transaction.State.e_Verifying, backTr._state);
		Assert.Equal("1000000012345", backTr._orderId);
		Assert.Equal("gem_100", backTr._productId);
		Assert.Equal("c2lnbmF0dXJl", backTr._signature);
	}

	[Fact]
	public void EnumKeyRoundTripsAndUnknownWireValueThrows()
	{
		byte[] bytes;
		Assert.Equal(ChatReq.Category.e_System, RoundTrip<ChatReq.Category>(ChatReq.Category.e_System, out bytes));
		Assert.Equal(new byte[] { 0x08, 0x01 }, bytes);

		// These hand-written bytes carry a value that the stage info's enum has no member for, so
		// reading them must throw ProtoException rather than yield an undefined rank.
		MemoryStream s = new MemoryStream(new byte[] { 0x10, 0x07 });
		Assert.Throws<ProtoException>(() => new MessageSerializer().Deserialize(s, null, typeof(JDSaveData_v1.PerStageInfo)));
	}
}
