/*
 * Fixed-capacity byte array with a used length that grows as values are appended at the end. The
 * integer adders write low byte first and return false without writing anything when the value
 * would not fit. Add copies as much of another Buffer as fits and returns the count. CopyFrom
 * overwrites from index 0 and sets the length, and Reset empties the buffer without freeing it.
 * Network uses Buffer for pooled packet storage and for the receive stream it reassembles into
 * messages.
 */
using System;

public class Buffer
{
    //------------------------------------------------------------
    // Private Variables
    //------------------------------------------------------------
    private byte[]	m_pArray = null;
	/// <summary>
	/// Capacity, fixed at construction; no method grows the array.
	/// </summary>
	private int		m_iMaxSize = 0;
	/// <summary>
	/// Count of bytes in use, which is also the index of the next byte an adder writes.
	/// </summary>
	private int		m_iSize = 0;



    //------------------------------------------------------------
    // Public Functions
    //------------------------------------------------------------
    public Buffer(int iMaxSize)
    {
    	this.m_pArray = new byte[iMaxSize];
    	this.m_iMaxSize = iMaxSize;
    	this.m_iSize = 0;
    }
    /// <summary>
    /// Drops the array, so after this only GetMaxSize and GetSize still return real values.
    /// </summary>
    public void dispose()
    {
        this.m_pArray = null;
    }

    public byte[]	GetData()
    {
    	return this.m_pArray;
    }
	public int	GetMaxSize()
    {
    	return this.m_iMaxSize;
    }
    public int	GetSize()
    {
    	return this.m_iSize;
    }
    /// <summary>
    /// Sets the used length as given and keeps the bytes already stored, so SetSize(0) empties the
    /// buffer just like Reset.
    /// </summary>
    public void	SetSize(int iSize)
    {
    	this.m_iSize = iSize;
    }

	// For Write
    public bool	AddByte(byte bData)
    {
    	if(this.m_iSize >= this.m_iMaxSize) return false;

    	this.m_pArray[this.m_iSize++] = bData;

    	return true;
    }
    public bool	AddShort(short sData)
    {
    	// Checks the room before writing, so neither byte is written unless both can be; for
    	// example 0x1234 is stored as 0x34 then 0x12.
    	if(this.m_iSize + 1 >= this.m_iMaxSize) return false;

    	this.m_pArray[this.m_iSize++] = (byte)(sData & 0xFF); // Low	
    	this.m_pArray[this.m_iSize++] = (byte)((sData >> 8) & 0xFF); // High

    	return true;
    }
	public bool	AddUShort(ushort usData)
    {
    	if(this.m_iSize + 1 >= this.m_iMaxSize) return false;

    	this.m_pArray[this.m_iSize++] = (byte)(usData & 0xFF); // Low	
    	this.m_pArray[this.m_iSize++] = (byte)((usData >> 8) & 0xFF); // High

    	return true;
    }
	public bool	AddInt(int iData)
    {
    	// Same all-or-nothing check for four bytes; 0x01020304 is stored as 04 03 02 01.
    	if(this.m_iSize + 3 >= this.m_iMaxSize) return false;
        this.m_pArray[this.m_iSize++] = (byte)(iData & 0xFF);
        this.m_pArray[this.m_iSize++] = (byte)((iData >> 8) & 0xFF); 
        this.m_pArray[this.m_iSize++] = (byte)((iData >> 16) & 0xFF);
        this.m_pArray[this.m_iSize++] = (byte)((iData >> 24) & 0xFF);

    	return true;
    }
    public bool	AddUInt(uint uiData)
    {
    	if(this.m_iSize + 3 >= this.m_iMaxSize) return false;

        this.m_pArray[this.m_iSize++] = (byte)(uiData & 0xFF);
        this.m_pArray[this.m_iSize++] = (byte)((uiData >> 8) & 0xFF); 
        this.m_pArray[this.m_iSize++] = (byte)((uiData >> 16) & 0xFF);
        this.m_pArray[this.m_iSize++] = (byte)((uiData >> 24) & 0xFF);			

		return true;
    }
    public bool	AddFloat(float fData)
    {
    	if(this.m_iSize + 3 >= this.m_iMaxSize) return false;
        // BitConverter gives the machine's byte order, which differs from the adders above that
        // always put the low byte first.
        byte[] pTmp = BitConverter.GetBytes(fData);

        this.m_pArray[this.m_iSize++] = pTmp[0];
        this.m_pArray[this.m_iSize++] = pTmp[1];
        this.m_pArray[this.m_iSize++] = pTmp[2];
        this.m_pArray[this.m_iSize++] = pTmp[3];

		return true;
    }
    public bool	AddBytes(byte[] pData, int iSize)
    {
    	// A count of zero or less is refused, and a block that does not fit whole is not written
    	// at all.
    	if(iSize <= 0) return false;
    	if(this.m_iSize + iSize > this.m_iMaxSize) return false;

    	for(int i = 0; i < iSize; i++)
    	{
    		this.m_pArray[this.m_iSize++] = pData[i];
    	}

    	return true;
    }
    /// <summary>
    /// Same as the overload above, but reads pData starting at iOffset.
    /// </summary>
    public bool AddBytes(byte[] pData, int iOffset, int iSize)
    {
    	if(iSize <= 0) return false;
    	if(this.m_iSize + iSize > this.m_iMaxSize) return false;

    	for(int i = 0; i < iSize; ++i)
    	{
    		this.m_pArray[this.m_iSize++] = pData[iOffset + i];
    	}

    	return true;
    }

    /// <summary>
    /// Copies as much of pIn as fits and returns the count. With capacity 10, size 7 and pIn
    /// holding 5 bytes, it copies 3 and returns 3. A full buffer copies nothing and returns 0.
    /// </summary>
    public int Add(Buffer pIn)
    {
    	int iRealCopySize = 0;

    	if(null == pIn) return iRealCopySize;

    	if(this.m_iMaxSize - this.m_iSize >= pIn.GetSize())
    	{
    		iRealCopySize = pIn.GetSize();
    		this.AddBytes(pIn.GetData(), iRealCopySize);
    	}
    	else
    	{
    		iRealCopySize = this.m_iMaxSize - this.m_iSize;
    		this.AddBytes(pIn.GetData(), iRealCopySize);
    	}

    	return iRealCopySize;
    }

    /// <summary>
    /// Copies pIn's used bytes from iOffset onward, as far as room allows. With pIn size 10, offset
    /// 4 and room 3, it copies pIn[4..6] and returns 3. An offset of 10 or more returns 0.
    /// </summary>
    public int Add(Buffer pIn, int iOffset)
    {
    	if(null == pIn) return 0;

    	if(iOffset < 0 || iOffset >= pIn.GetSize()) return 0;

    	int iRealCopySize = 0;
    	if(this.m_iMaxSize - this.m_iSize >= pIn.GetSize() - iOffset)
    	{
    		iRealCopySize = pIn.GetSize() - iOffset;
    		this.AddBytes(pIn.GetData(), iOffset, iRealCopySize);
    	}
    	else
    	{
    		iRealCopySize = this.m_iMaxSize - this.m_iSize;
    		this.AddBytes(pIn.GetData(), iOffset, iRealCopySize);
    	}

    	return iRealCopySize;
    }

  //
  // Copy
  //
  public bool CopyFrom(byte[] pData, int iSize) 
  {
    // Replaces the contents rather than appending; on a refused size the buffer is left unchanged.
    if(iSize <= 0 || iSize > this.m_iMaxSize) return false;

    for(int i = 0 ; i < iSize ; ++i)
    {
      this.m_pArray[i] = pData[i];
    }

    this.m_iSize = iSize;

    return true;
  }

  /// <summary>
  /// Copies front to back, so when pData is this buffer's own array and iOffset is positive, the
  /// bytes shift toward the start before any of them is overwritten.
  /// </summary>
  public bool CopyFrom(byte[] pData, int iOffset, int iSize)
  {
    if(iSize <= 0 || iSize > this.m_iMaxSize) return false;

    int iOffsetIndex = iOffset;

    for(int i = 0 ; i < iSize ; ++i)
    {
      this.m_pArray[i] = pData[iOffsetIndex++];
    }

    this.m_iSize = iSize;

    return true;
  }

   /// <summary>
   /// Copies at most the used length. Asking for 8 bytes when 5 are used copies 5 and returns 5.
   /// </summary>
   public int CopyTo(byte[] pData, int iSize) 
   {
      if(iSize < 0) return 0;

      int iRealSize = 0;

      if( this.m_iSize >= iSize )
      {
        for(int i = 0 ; i < iSize ; ++i)
        {
          pData[i] = this.m_pArray[i];
        }
        iRealSize = iSize;
      }
      else
      {
        for(int i = 0 ; i < this.m_iSize ; ++i)
        {
          pData[i] =this.m_pArray[i];
        }
        iRealSize = this.m_iSize;
      }

      return iRealSize;
   }

   /// <summary>
   /// Keeps the array and capacity, so the buffer can be reused from a pool.
   /// </summary>
   public void Reset() 
   {
     this.m_iSize = 0;
   }
}
