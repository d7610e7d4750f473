// Stand-in code shared by the MQTTnet and M2Mqtt stand-ins (linked into both): MQTT 3.1.1 packet framing,
// that is the fixed header byte, the remaining length and the length-prefixed fields of a control packet.
using System;
using System.IO;
using System.Text;

internal sealed class MqttPacketReader
{
    readonly byte[] _body;
    int _position;

    MqttPacketReader(byte header, byte[] body)
    {
        Header = header;
        _body = body;
    }

    public byte Header { get; }
    public bool More => _position < _body.Length;

    // Reads one control packet; null when the peer has closed the stream.
    public static MqttPacketReader Read(Stream stream)
    {
        int header = stream.ReadByte();
        if (header < 0)
        {
            return null;
        }
        int length = 0, shift = 0, digit;
        do
        {
            digit = stream.ReadByte();
            if (digit < 0 || shift > 21)
            {
                throw new IOException("Malformed remaining length");
            }
            length |= (digit & 0x7F) << shift;
            shift += 7;
        } while ((digit & 0x80) != 0);
        var body = new byte[length];
        for (int read = 0; read < length;)
        {
            int n = stream.Read(body, read, length - read);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            read += n;
        }
        return new MqttPacketReader((byte)header, body);
    }

    public byte Byte() => Bytes(1)[0];
    public ushort UInt16() { var b = Bytes(2); return (ushort)(b[0] << 8 | b[1]); }
    public byte[] Binary() => Bytes(UInt16());
    public string String() => Encoding.UTF8.GetString(Binary());
    public byte[] Rest() => Bytes(_body.Length - _position);

    byte[] Bytes(int count)
    {
        if (_position + count > _body.Length)
        {
            throw new IOException("Malformed packet");
        }
        var result = new byte[count];
        Buffer.BlockCopy(_body, _position, result, 0, count);
        _position += count;
        return result;
    }
}

internal sealed class MqttPacketWriter
{
    readonly MemoryStream _body = new MemoryStream();

    public MqttPacketWriter UInt16(int value) => Raw((byte)(value >> 8), (byte)value);
    public MqttPacketWriter String(string value) => Binary(Encoding.UTF8.GetBytes(value ?? ""));
    public MqttPacketWriter Binary(byte[] value) => UInt16(value.Length).Raw(value);

    public MqttPacketWriter Raw(params byte[] value)
    {
        _body.Write(value, 0, value.Length);
        return this;
    }

    // The whole packet: header byte, remaining length (7 bits a byte, low bits first), body.
    public byte[] ToPacket(byte header)
    {
        var packet = new MemoryStream();
        packet.WriteByte(header);
        long length = _body.Length;
        do
        {
            byte digit = (byte)(length % 128);
            length /= 128;
            packet.WriteByte(length > 0 ? (byte)(digit | 0x80) : digit);
        } while (length > 0);
        _body.WriteTo(packet);
        return packet.ToArray();
    }
}
