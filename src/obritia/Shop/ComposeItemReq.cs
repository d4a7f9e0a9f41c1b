/*
 * Request contract asking for an item composition. It identifies the device by udid, the character
 * by charNo and the item by index and type, and useGem carries the payment flag. Every member is
 * required and is written on each serialization.
 */
namespace obritia.Shop
{
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ComposeItemReq
    {
        private string _udid;
        private uint _itemIndex;
        private uint _itemType;
        private uint _charNo;
        private bool _useGem;
        /// <summary>
        /// Strings use length-prefixed encoding. The tag numbers 1 to 5, not property order, define
        /// the wire layout.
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
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint charNo
        {
            get { return _charNo; }
            set { _charNo = value; }
        }
        /// <summary>
        /// Written even when false because IsRequired is set, so the receiver always sees an
        /// explicit value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool useGem
        {
            get { return _useGem; }
            set { _useGem = value; }
        }
    }
}
