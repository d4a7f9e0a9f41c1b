/*
 * Reply contract for an item composition request, echoing itemIndex, itemType and useGem alongside
 * a result code. All four members are required, so each is written on every serialization, even
 * when it is zero or false.
 */
namespace obritia.Shop
{
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ComposeItemAns
    {
        private uint _itemIndex;
        private uint _itemType;
        private ComposeItemAns.Error _errorCode;
        private bool _useGem;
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
        /// <summary>
        /// Sent as the enum's numeric value; for example, E_NOT_ENOUGH_GEM travels as 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ComposeItemAns.Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// The bool uses the default format, encoded as a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool useGem
        {
            get { return _useGem; }
            set { _useGem = value; }
        }

        /// <summary>
        /// Codes start at 1 with E_OK. The ProtoEnum values pin each name to its number on the
        /// wire, so renumbering breaks compatibility with the other side.
        /// </summary>
        public enum Error
        {
            [global::ProtoBuf.ProtoEnum(Name = @"E_OK", Value = 1)]
            E_OK = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"E_NOT_ENOUGH_GEM", Value = 2)]
            E_NOT_ENOUGH_GEM = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"E_FAILED", Value = 3)]
            E_FAILED = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"E_INVALID_ITEM", Value = 4)]
            E_INVALID_ITEM = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"E_SYSTEM", Value = 5)]
            E_SYSTEM = 5
        }

    }
}
