/// <summary>
/// Provides bit-flag sets of fixed sizes. S_Flag_32 keeps 32 flags in one uint, and each larger
/// class keeps an array of S_Flag_32 words. The larger classes split a flag position into a word
/// index (pos / 32) and a bit within that word (pos % 32) before delegating to that word. Positions
/// past a set's size are ignored on write and read as false. Init replaces every word with a fresh
/// zeroed one, and SetSlotValue overwrites one whole 32-bit word at once.
/// </summary>
public class S_Flag_32
{
    /// <summary>
    /// Bit n of this value is flag position n; for example, with flags 0 and 3 set the value is 9.
    /// </summary>
    public uint flagData;

    public S_Flag_32()
    {
        Init();
    }

    public void Init()
    {
        flagData = 0;
    }

    public bool GetFlag(int pos)
    {
        uint flaguint = GetReferenceValue(pos);
        // Positions outside 0 to 31 get mask 0; without this check, (flagData & 0) == 0 would
        // report such a flag as set.
        if (flaguint == 0)
        {
            return false;
        }

        // With a single-bit mask, comparing against the mask works like a nonzero test; for
        // example, flagData 9 and pos 3 give 9 & 8 == 8, which is true.
        return (flagData & flaguint) == flaguint;
    }

    public void SetFlagOn(int pos)
    {
        uint flaguint = GetReferenceValue(pos);
        // OR leaves the other bits untouched, and the mask 0 from an out-of-range position changes
        // nothing.
        flagData = flagData | flaguint;
    }

    public void SetFlagOff(int pos)
    {
        uint flaguint = GetReferenceValue(pos);
        // Clears only the masked bit; for an out-of-range position ~0 is all ones, so the value is
        // kept.
        flagData = flagData & ~flaguint;
    }

    /// <summary>
    /// Returns 2 to the power pos for pos 0 to 31, the last being 2147483648, which fits in a uint
    /// but not an int; any other pos returns 0.
    /// </summary>
    private uint GetReferenceValue(int pos)
    {
        switch (pos)
        {
            case 0:
                return 1;

            case 1:
                return 2;

            case 2:
                return 4;

            case 3:
                return 8;

            case 4:
                return 16;

            case 5:
                return 32;

            case 6:
                return 64;

            case 7:
                return 128;

            case 8:
                return 256;

            case 9:
                return 512;

            case 10:
                return 1024;

            case 11:
                return 2048;

            case 12:
                return 4096;

            case 13:
                return 8192;

            case 14:
                return 16384;

            case 15:
                return 32768;

            case 16:
                return 65536;

            case 17:
                return 131072;

            case 18:
                return 262144;

            case 19:
                return 524288;

            case 20:
                return 1048576;

            case 21:
                return 2097152;

            case 22:
                return 4194304;

            case 23:
                return 8388608;

            case 24:
                return 16777216;

            case 25:
                return 33554432;

            case 26:
                return 67108864;

            case 27:
                return 134217728;

            case 28:
                return 268435456;

            case 29:
                return 536870912;

            case 30:
                return 1073741824;

            case 31:
                return 2147483648;
        }

        return 0;
    }
}

public class S_Flag_64
{
    /// <summary>
    /// Two words give positions 0 to 63; the field initializer allocates the array with null
    /// entries, which the constructor's Init call fills.
    /// </summary>
    public S_Flag_32[] flagData = new S_Flag_32[2];

    public S_Flag_64()
    {
        Init();
    }

    public void Init()
    {
        // Creates new S_Flag_32 objects instead of clearing the existing ones, so a reference to
        // an old word taken from flagData stops affecting this set.
        for (int i = 0; i < GetIntSize(); i++)
        {
            flagData[i] = new S_Flag_32();
            flagData[i].Init();
        }
    }

    public bool GetFlag(int pos)
    {
        // For example, pos 37 gives slot 1 and slotPos 5, which is bit mask 32 in the second word.
        int slot = pos / 32;
        int slotPos = pos % 32;

        // Pos 64 or above gives slot 2 or more and is rejected here rather than indexing past the
        // array.
        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return false;
        }

        return flagData[slot].GetFlag(slotPos);
    }

    public void SetFlagOn(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOn(slotPos);
    }

    public void SetFlagOff(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOff(slotPos);
    }

    public void SetSlotValue(int slot, uint value)
    {
        if (slot >= GetIntSize())
        {
            return;
        }

        // Replaces all 32 flags of that word at once; bit n of value becomes position slot * 32 +
        // n.
        flagData[slot].flagData = value;
    }

    public int GetIntSize()
    {
        return flagData.Length;
    }
}

public class S_Flag_128
{
    /// <summary>
    /// Four words give positions 0 to 127; for example, pos 100 lands in slot 3, bit 4.
    /// </summary>
    public S_Flag_32[] flagData = new S_Flag_32[4];

    public S_Flag_128()
    {
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < GetIntSize(); i++)
        {
            flagData[i] = new S_Flag_32();
            flagData[i].Init();
        }
    }

    public bool GetFlag(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        // Positions 128 and above read as false.
        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return false;
        }

        return flagData[slot].GetFlag(slotPos);
    }

    public void SetFlagOn(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOn(slotPos);
    }

    public void SetFlagOff(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOff(slotPos);
    }

    public void SetSlotValue(int slot, uint value)
    {
        if (slot >= GetIntSize())
        {
            return;
        }

        // For example, slot 2 with value 1 sets only position 64 and clears positions 65 to 95.
        flagData[slot].flagData = value;
    }

    public int GetIntSize()
    {
        return flagData.Length;
    }
}

public class S_Flag_1024
{
    /// <summary>
    /// 32 words give positions 0 to 1023.
    /// </summary>
    public S_Flag_32[] flagData = new S_Flag_32[32];

    public S_Flag_1024()
    {
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < GetIntSize(); i++)
        {
            flagData[i] = new S_Flag_32();
            flagData[i].Init();
        }
    }

    /// <summary>
    /// For example, pos 1000 reads bit 8 of word 31, since 1000 = 31 * 32 + 8.
    /// </summary>
    public bool GetFlag(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return false;
        }

        return flagData[slot].GetFlag(slotPos);
    }

    public void SetFlagOn(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        // Positions from 1024 upward are dropped without signalling.
        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOn(slotPos);
    }

    public void SetFlagOff(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOff(slotPos);
    }

    /// <summary>
    /// A slot of 32 or above is ignored.
    /// </summary>
    public void SetSlotValue(int slot, uint value)
    {
        if (slot >= GetIntSize())
        {
            return;
        }

        flagData[slot].flagData = value;
    }

    public int GetIntSize()
    {
        return flagData.Length;
    }
}

public class S_Flag_2048
{
    /// <summary>
    /// 64 words give positions 0 to 2047.
    /// </summary>
    public S_Flag_32[] flagData = new S_Flag_32[64];

    public S_Flag_2048()
    {
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < GetIntSize(); i++)
        {
            flagData[i] = new S_Flag_32();
            flagData[i].Init();
        }
    }

    public bool GetFlag(int pos)
    {
        // For example, pos 2047 gives slot 63 and slotPos 31, the top bit of the last word.
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return false;
        }

        return flagData[slot].GetFlag(slotPos);
    }

    public void SetFlagOn(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOn(slotPos);
    }

    public void SetFlagOff(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOff(slotPos);
    }

    public void SetSlotValue(int slot, uint value)
    {
        if (slot >= GetIntSize())
        {
            return;
        }

        flagData[slot].flagData = value;
    }

    public int GetIntSize()
    {
        return flagData.Length;
    }
}

public class S_Flag_4096
{
    /// <summary>
    /// 128 words give positions 0 to 4095.
    /// </summary>
    public S_Flag_32[] flagData = new S_Flag_32[128];

    public S_Flag_4096()
    {
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < GetIntSize(); i++)
        {
            flagData[i] = new S_Flag_32();
            flagData[i].Init();
        }
    }

    public bool GetFlag(int pos)
    {
        // For example, pos 4096 gives slot 128, which equals GetIntSize(), so the read returns
        // false.
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return false;
        }

        return flagData[slot].GetFlag(slotPos);
    }

    public void SetFlagOn(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOn(slotPos);
    }

    public void SetFlagOff(int pos)
    {
        int slot = pos / 32;
        int slotPos = pos % 32;

        if (slot >= GetIntSize() || slotPos >= 32)
        {
            return;
        }

        flagData[slot].SetFlagOff(slotPos);
    }

    /// <summary>
    /// Slot numbers 128 and up leave every word unchanged.
    /// </summary>
    public void SetSlotValue(int slot, uint value)
    {
        if (slot >= GetIntSize())
        {
            return;
        }

        flagData[slot].flagData = value;
    }

    public int GetIntSize()
    {
        // GetIntSize is the word count, not the flag count; multiply by 32 for the number of
        // positions.
        return flagData.Length;
    }
}
