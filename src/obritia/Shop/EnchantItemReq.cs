/*
 * Request contract for enchanting one item. It carries the device udid; the item's index, type,
 * iid and an enchantLevel; the character's number, name and classType; a local timestamp string;
 * the useGem flag; and a minVal and maxVal pair. All twelve members are required, so each is
 * written every time.
 */
namespace obritia.Shop
{
    [global::ProtoBuf.ProtoContractAttribute()]
    public class EnchantItemReq
    {
        private string _udid;
        private uint _itemIndex;
        private uint _itemType;
        private uint _enchantLevel;
        private ulong _iid;
        private uint _charNo;
        private string _charName;
        private uint _classType;
        private string _localDateTime;
        private bool _useGem;
        private uint _minVal;
        private uint _maxVal;
        /// <summary>
        /// Tags 1 to 12 fix the wire layout; renumbering or reusing one breaks decoding on the
        /// receiving side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"enchantLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint enchantLevel
        {
            get { return _enchantLevel; }
            set { _enchantLevel = value; }
        }
        /// <summary>
        /// iid is tag 5 here but tag 8 in EnchantItemAns. Tags are per message, so only the value
        /// links the two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong iid
        {
            get { return _iid; }
            set { _iid = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint charNo
        {
            get { return _charNo; }
            set { _charNo = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string charName
        {
            get { return _charName; }
            set { _charName = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint classType
        {
            get { return _classType; }
            set { _classType = value; }
        }
        /// <summary>
        /// Sent as plain text. The contract enforces no date format, so both sides must agree on
        /// one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"localDateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string localDateTime
        {
            get { return _localDateTime; }
            set { _localDateTime = value; }
        }
        /// <summary>
        /// Written even when false, so the receiver always gets an explicit useGem value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool useGem
        {
            get { return _useGem; }
            set { _useGem = value; }
        }
        /// <summary>
        /// Unlike in EnchantItemAns, these bounds have no DefaultValue and are written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"minVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint minVal
        {
            get { return _minVal; }
            set { _minVal = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"maxVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint maxVal
        {
            get { return _maxVal; }
            set { _maxVal = value; }
        }
    }
}
