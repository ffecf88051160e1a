/*
 * Holds one behaviour message as bytes: a 4-byte behaviour id, a 1-byte category, then the added
 * values in order. Built messages use the add methods and getData, and messages parsed from bytes
 * use the getNext methods. The getNext methods must read the same types in the same order the
 * sender wrote them.
 */
using System.IO;

public class mNetworkBehaviourMessage {

    private int behaviourId;
    private byte category;
    private MemoryStream stream;
    private BinaryWriter writer;
    private BinaryReader reader;

    public mNetworkBehaviourMessage(int behaviourId, byte category) {
        this.behaviourId = behaviourId;
        this.category = category;
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
        // BinaryWriter writes little-endian, so an id of 5 with category 'S' starts the data with
        // the bytes 05 00 00 00 53.
        writer.Write(behaviourId);
        writer.Write(category);
    }

    private mNetworkBehaviourMessage(byte[] data, bool reliable, int offset) {
        // The stream is a view over data starting at offset, so any bytes before that point are
        // skipped.
        stream = new MemoryStream(data, offset, data.Length - offset);
        reader = new BinaryReader(stream);
        behaviourId = reader.ReadInt32();
        category = reader.ReadByte();
    }

    public static mNetworkBehaviourMessage createMessage(byte[] data, bool reliable, int offset) {
        return new mNetworkBehaviourMessage(data, reliable, offset);
    }

    public byte Category {
        get { return category; }
    }

    public char getCategory() {
        return (char)category;
    }

    public int getBehaviourId() {
        return behaviourId;
    }

    public mNetworkBehaviourMessage addFloats(params float[] values) {
        foreach (float v in values) writer.Write(v);
        return this;
    }

    public mNetworkBehaviourMessage addShorts(params short[] values) {
        foreach (short v in values) writer.Write(v);
        return this;
    }

    public mNetworkBehaviourMessage addUShorts(params ushort[] values) {
        foreach (ushort v in values) writer.Write(v);
        return this;
    }

    public float getNextFloat() {
        return reader.ReadSingle();
    }

    public short getNextShort() {
        return reader.ReadInt16();
    }

    public ushort getNextUShort() {
        return reader.ReadUInt16();
    }

    public byte[] getData() {
        writer.Flush();
        return stream.ToArray();
    }
}
