/*
 * Reply contract for an enchant attempt. It echoes the item by index, type and iid, reports an
 * enchantLevel and a result code, and may carry a minVal and maxVal pair. Members 5 and 6 are
 * optional with a zero default, so they are sent only when nonzero; the other six are written on
 * every serialization.
 */
using System.ComponentModel;
namespace obritia.Shop
{
    [global::ProtoBuf.ProtoContractAttribute()]
    public class EnchantItemAns
    {
        private uint _itemIndex;
        private uint _itemType;
        private uint _enchantLevel;
        private EnchantItemAns.Error _errorCode;
        /// <summary>
        /// Both bounds start at 0 to match their DefaultValue attributes. A reply that leaves them
        /// unset carries neither field, and both decode to 0.
        /// </summary>
        private uint _minVal = default(uint);
        private uint _maxVal = default(uint);
        private bool _useGem;
        private ulong _iid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"enchantLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint enchantLevel
        {
            get { return _enchantLevel; }
            set { _enchantLevel = value; }
        }
        /// <summary>
        /// Carried as the enum's number; for example, E_NOT_ENOUGH_STONE goes out as 4.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EnchantItemAns.Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// Optional here but required in EnchantItemReq, so the request always sends the pair while
        /// the reply may omit it.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"minVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint minVal
        {
            get { return _minVal; }
            set { _minVal = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"maxVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint maxVal
        {
            get { return _maxVal; }
            set { _maxVal = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool useGem
        {
            get { return _useGem; }
            set { _useGem = value; }
        }
        /// <summary>
        /// The ulong is encoded as a varint, so small ids take few bytes while the full 64-bit
        /// range still fits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong iid
        {
            get { return _iid; }
            set { _iid = value; }
        }

        /// <summary>
        /// Codes run from 1 to 7 with no zero member. The ProtoEnum values pin each name to its
        /// wire number, so both ends must share this table.
        /// </summary>
        public enum Error
        {
            [global::ProtoBuf.ProtoEnum(Name = @"E_OK", Value = 1)]
            E_OK = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"E_MAX_LEVEL", Value = 2)]
            E_MAX_LEVEL = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"E_NOT_ENOUGH_GEM", Value = 3)]
            E_NOT_ENOUGH_GEM = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"E_NOT_ENOUGH_STONE", Value = 4)]
            E_NOT_ENOUGH_STONE = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"E_FAILED", Value = 5)]
            E_FAILED = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"E_INVALID_ITEM", Value = 6)]
            E_INVALID_ITEM = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"E_SYSTEM", Value = 7)]
            E_SYSTEM = 7
        }

    }
}
