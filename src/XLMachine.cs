/*
 * Reads a boss state machine from a binary stream: a short entry index, a short block count, then
 * a type byte and payload for each block. State blocks carry a short pass count; each pass holds a
 * short target and a short condition count, and each condition holds two shorts and an int. The
 * shared value list follows. Exit blocks carry only the value list.
 */
using UnityEngine;

public class XLBlock 
{

    public const byte BLOCK_EXIT = 0;
    public const byte BLOCK_STATE = 1;
    public const byte BLOCK_INFO = 2;

    public byte type;
    public int[] values;

    /// <summary>
    /// The value list is a short count followed by that many ints; a count of zero gives an empty
    /// array.
    /// </summary>
    public virtual void readData(XInStream bytes)
    {
        short num = (short)bytes.readShort();
        values = new int[num];
        for (int i = 0; i < num; i++)
        {
            values[i] = (int)bytes.readInt();
        }
    }
}

public class XLCondition
{
    // operotor values; any other value compares for equality (SkyBoss.operotorcmp)
    public const short GREAT = 1;
    public const short LESS = 2;

    public short content;
    public short operotor;
    public int value;

    public void readData(XInStream bytes)
    {
        content = (short)bytes.readShort();
        operotor = (short)bytes.readShort();
        value = (int)bytes.readInt();
    }
}

public class XLExit : XLBlock
{
}

public class XLMachine 
{
    public XLBlock[] blocks;

    public short enter_index;

    public void readData(XInStream bytes)
    {
        enter_index = (short)bytes.readShort();

        short blockNumber = (short)bytes.readShort();

        blocks = new XLBlock[blockNumber];

        for(int i = 0; i < blockNumber; i++)
        {
            byte type = (byte)bytes.readByte();
            // Any other type byte also leaves the entry null and reads no payload.
            switch(type)
            {
                // Info blocks read no payload and leave the entry null.
                case XLBlock.BLOCK_INFO:
                    {

                    }
                    break;
                case XLBlock.BLOCK_EXIT:
                    blocks[i] = new XLExit();
                    blocks[i].readData(bytes);
                    // type is set after readData, so readData cannot see it.
                    blocks[i].type = type;
                    break;
                case XLBlock.BLOCK_STATE:
                    blocks[i] = new XLState();
                    blocks[i].readData(bytes);
                    blocks[i].type = type;
                    break;

            }
        }
    }
}

public class XLPass
{
    public short target;

    public XLCondition[] conditions;

    public void readData(XInStream bytes)
    {
        // target is kept as read; nothing here checks it against the block count.
        target = (short)bytes.readShort();
        short conditionNumber = (short)bytes.readShort();

        conditions = new XLCondition[conditionNumber];

        for (int i = 0; i < conditionNumber; i++)
        {
            conditions[i] = new XLCondition();
            conditions[i].readData(bytes);

        }
    }
}

public class XLState : XLBlock
{
    // values[0] of a state: what the boss does in it (SkyBoss.ChangeState)
    public const int IDLE = 0;
    public const int FOUGHT = 1;
    public const int EVENT = 2;
    public const int ESCAPE = 3;
    public const int HOLD_HP = 4;
    public const int PURSUIT = 5;
    public const int RAPIDLY_MOVE = 6;
    public const int DIE = 7;

    public XLPass[] pass_s;

    public override void readData(XInStream bytes)
    {

        short passNumber = (short)bytes.readShort();

        pass_s = new XLPass[passNumber];

        for (int i = 0; i < passNumber; i++)
        {
            pass_s[i] = new XLPass();
            pass_s[i].readData(bytes);

        }

        // Passes are read before the value list, matching the order in the stream.
        base.readData(bytes);

    }
}
