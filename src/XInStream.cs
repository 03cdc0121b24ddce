using System.IO;

/// <summary>
/// Reads numbers from a byte array in file order, big-endian (high byte first) for every reader.
/// Reading past the end throws EndOfStreamException.
/// </summary>
public class XInStream
{
	byte[] data;
	int pos;

	public XInStream(byte[] data)
	{
		this.data = data;
		pos = 0;
	}

	public byte readByte()
	{
		need(1);
		return data[pos++];
	}

	public short readShort()
	{
		need(2);
		short v = (short)((data[pos] << 8) | data[pos + 1]);
		pos += 2;
		return v;
	}

	public int readInt()
	{
		need(4);
		int v = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
		pos += 4;
		return v;
	}

	void need(int n)
	{
		if (pos + n > data.Length)
			throw new EndOfStreamException("XInStream: " + n + " byte(s) wanted at " + pos + ", only " + data.Length + " in the stream");
	}
}
