/*
 * Request contract to remove one item by iid for a device udid, with type set to E_SELL or
 * E_BREAK.
 */
using System;

namespace obritia.Shop
{
    [global::ProtoBuf.ProtoContractAttribute()]
    public class RemoveItemReq
    {
        private string _udid;
        private ulong _iid;
        private RemoveItemReq.Type _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong iid
        {
            get { return _iid; }
            set { _iid = value; }
        }
        /// <summary>
        /// Required, so the value is written even for E_SELL, which is 0 and also the field's
        /// initial value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RemoveItemReq.Type type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Only the values 0 and 1 are mapped, and both ends rely on these numbers.
        /// </summary>
        public enum Type
        {
            [global::ProtoBuf.ProtoEnum(Name = @"E_SELL", Value = 0)]
            E_SELL = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"E_BREAK", Value = 1)]
            E_BREAK = 1
        }

    }
}
