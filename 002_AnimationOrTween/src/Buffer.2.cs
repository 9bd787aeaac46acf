/*
 * Encodes and decodes flat binary packets. PacketReader walks a caller-supplied array with one
 * cursor, m_iOffset. Each Read call checks the cursor against m_iSize and then moves it on by the
 * width read, so fields must be read in the same order and widths they were written. Integers are
 * built low byte first, and SetPacketData must come before any read because it restarts the
 * cursor. PacketWriter passes each numeric field to its Buffer and writes text as fixed-width
 * fields padded with zero bytes, which ReadString and ReadUniString consume when given the same
 * character count.
 */
using UnityEngine;

//
// PacketReader
//
public class PacketReader
{
	// methods
	public PacketReader()
	{
		
	}
	/// <summary>
	/// Drops only the array reference; unlike Reset, size and offset keep their values.
	/// </summary>
	public void	dispose()
	{
		m_pData = null;
	}
	
	public void	Reset()
	{
		m_iOffset = 0;
		m_pData = null;
		m_iSize = 0;
	}
	
	/// <summary>
	/// Keeps a reference, not a copy, so the caller must not change pData while reading. iSize, not
	/// pData.Length, is the read limit, and it is not checked against the array.
	/// </summary>
	public void SetPacketData( byte[] pData , int iSize )
	{
		m_pData = pData;
		m_iSize = iSize;
		m_iOffset = 0;
			
	}
	
	public byte	ReadByte()
	{
		if( m_iOffset >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadByte - error - if(m_iOffset>= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
			
		byte retVal = (byte)( m_pData[m_iOffset] & 0xff );
		m_iOffset += 1;
		return retVal;
	}
	
	public short ReadShort()
	{
		// The second byte sits at m_iOffset + 1, which must be below m_iSize: with size 4, offset
		// 2 passes and offset 3 throws.
		if( ( m_iOffset + 1 ) >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadShort - error - if(m_iOffset + 1 >= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
		
		
		// Low byte first: bytes 0x34, 0x12 give 0x1234.
		short retVal = (short)( m_pData[m_iOffset] & 0xff );
		retVal |= (short)( ( m_pData[m_iOffset+1] & 0xff ) << 8 );
		m_iOffset += 2;
		return retVal;
	}
	
	public ushort ReadUShort()
	{
		if( ( m_iOffset + 1 ) >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadShort - error - if(m_iOffset + 1 >= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
		
		
		ushort retVal = (ushort)( m_pData[m_iOffset] & 0xff );
		retVal |= (ushort)( ( m_pData[m_iOffset+1] & 0xff ) << 8 );
		m_iOffset += 2;
		return retVal;
	}
	
	public int	ReadInt()
	{
		if( ( m_iOffset + 3 ) >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadInt - error - if(m_iOffset + 3 >= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
		
		int retVal = m_pData[m_iOffset  ] & 0xff;
		retVal |= (m_pData[m_iOffset+1] & 0xff)<<8;
		retVal |= (m_pData[m_iOffset+2] & 0xff)<<16;
		// The fourth byte fills bits 24 to 31, so a value of 0x80 or more there gives a negative
		// int; ReadUInt repeats this and casts, keeping the same bits.
		retVal |= (m_pData[m_iOffset+3] & 0xff)<<24;
		m_iOffset += 4;
		return retVal;
	}
	
	
	public uint	ReadUInt()
	{
		if( ( m_iOffset + 3 ) >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadInt - error - if(m_iOffset + 3 >= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
		
		int retVal = m_pData[m_iOffset  ] & 0xff;
		retVal |= (m_pData[m_iOffset+1] & 0xff)<<8;
		retVal |= (m_pData[m_iOffset+2] & 0xff)<<16;
		retVal |= (m_pData[m_iOffset+3] & 0xff)<<24;
		m_iOffset += 4;
		return (uint)retVal;
	}
	
	public float	ReadFloat()
	{
		if( ( m_iOffset + 3 ) >= m_iSize )
		{
			Debug.Log( "PacketReader::ReadFloat - error - if(m_iOffset + 3 >= m_iSize)" );
			throw new System.IndexOutOfRangeException();
		}
		
		// BitConverter.ToSingle reads in the host's byte order, whereas the integer reads are low
		// byte first on any host.
		byte[]	pData = new byte[ 4 ];
		
		pData[ 0 ] = m_pData[ m_iOffset   ];
		pData[ 1 ] = m_pData[ m_iOffset+1 ];
		pData[ 2 ] = m_pData[ m_iOffset+2 ];
		pData[ 3 ] = m_pData[ m_iOffset+3 ];
		
		float retVal = System.BitConverter.ToSingle(pData, 0);
		
		m_iOffset += 4;
		
		return retVal;
	}
	
	public byte[] ReadBytes(int iSize)
	{
		// A count of zero only logs, because the throw below needs a negative or too-large count;
		// ReadBytes(0) returns an empty array without moving the cursor.
		if( iSize > ( m_iSize - m_iOffset ) || iSize <= 0 )
			Debug.Log( "PacketReader::ReadBytes - error - if(iSize > m_iSize - m_iOffset || iSize <= 0)" );
		if( iSize > ( m_iSize - m_iOffset ) || iSize < 0 )
			throw new System.IndexOutOfRangeException();
		
		byte[] retVal = new byte[iSize];

		for( int i = 0 ; i < iSize ; ++i )
		{
			retVal[i] = m_pData[m_iOffset++];
		}

		return retVal;
	}
	
	public int	ReadBytes(byte[] pBuff, int iSize)
	{
		if( iSize > ( m_iSize - m_iOffset ) || iSize <= 0 )
			Debug.Log( "PacketReader::ReadBytes - error - if(iSize > m_iSize - m_iOffset || iSize <= 0)" );
		if( iSize > ( m_iSize - m_iOffset ) || iSize < 0 )
			throw new System.IndexOutOfRangeException();

		int i = 0;
		for( ; i < iSize ; ++i )
		{
			pBuff[i] = m_pData[m_iOffset++];
		}
		
		return i;
	}
	
	public string	ReadString(int iCharCount)
	{
		if( iCharCount < 0 || iCharCount > ( m_iSize - m_iOffset ) )
			throw new System.ArgumentOutOfRangeException( "iCharCount" );

		int iOldOffset = m_iOffset;

		m_iOffset += iCharCount;
		
		return System.Text.Encoding.ASCII.GetString( m_pData , iOldOffset , iCharCount );
	}
	
	public string	ReadUniString(int iCharCount)
	{
		// Two bytes per character, with whole division: 5 bytes left allow at most 2 characters.
		// Zero padding written by AddUniString comes back as '\0' characters and is not trimmed.
		if( iCharCount < 0 || iCharCount > ( m_iSize - m_iOffset ) / 2 )
			throw new System.ArgumentOutOfRangeException( "iCharCount" );

		int iOldOffset = m_iOffset;
		m_iOffset += iCharCount * 2;
		
		return	System.Text.Encoding.Unicode.GetString( m_pData , iOldOffset , iCharCount * 2 );
	}
	
	public string	ReadUniString(uint uiCharCount)
	{
		// Widening to long compares any uint correctly. Counts above half the remaining bytes are
		// rejected here, so the int casts below only see values that fit.
		if( (long)uiCharCount > (long)( m_iSize - m_iOffset ) / 2 )
			throw new System.ArgumentOutOfRangeException( "uiCharCount" );

		int iOldOffset = m_iOffset;
		m_iOffset += ((int)uiCharCount) * 2;
		
		return	System.Text.Encoding.Unicode.GetString( m_pData , iOldOffset , ((int)uiCharCount) * 2 );
	}
	
	public byte[]	GetPacketData()
	{ return m_pData; }
	
	public int		GetPacketSize()
	{ return m_iSize; }
	
	public int GetReadSize()
	{
		return m_iOffset;
	}
	
	// data
	private byte[]				m_pData;
	private int					m_iSize;
	private int					m_iOffset;	
}

//
// PacketWriter
//

public class PacketWriter
{
	// methods
	public PacketWriter(int iMaxSize)
	{ m_pBuffer = new Buffer( iMaxSize ); }
	
	public void dispose()
	{  
		// The null check lets dispose run twice; any Add after it throws on the null buffer.
		if( m_pBuffer != null )
		{
			m_pBuffer.dispose();
			m_pBuffer = null;
		}
	}
	
	public void Reset()
	{ m_pBuffer.SetSize( 0 ); }
	
	public bool AddUniString(string pData , int iMaxSize)
	{
		byte[] pTmp = System.Text.Encoding.Unicode.GetBytes( pData );
		
		int i = 0;
		
		// At most iMaxSize * 2 bytes are copied, and the next loop pads with zero bytes, so the
		// field takes iMaxSize * 2 bytes: "AB" with iMaxSize 4 gives 'A',0,'B',0 and four zeros.
		// The method returns true whatever AddByte returned.
		for( ; i < pTmp.Length ; ++i )
		{
			if( i >= iMaxSize * 2 )
				break;
				
			m_pBuffer.AddByte( pTmp[i] );
		}
		
		for( ; i < iMaxSize * 2 ; ++i )
		{
			m_pBuffer.AddByte( 0 );
		}
			
		return true;
	}
	
	public bool AddString(string pData , int iMaxSize)
	{
		// ASCII encoding writes '?' for characters it can't represent, and the field is cut or
		// padded to iMaxSize bytes as in AddUniString.
		byte[] pTmp = System.Text.Encoding.ASCII.GetBytes( pData );
		
		int i = 0;
		
		for( ; i < pTmp.Length ; ++i )
		{
			if( i >= iMaxSize )
				break;
				
			m_pBuffer.AddByte( pTmp[i] );
		}
		
		for( ; i < iMaxSize ; ++i )
		{
			m_pBuffer.AddByte( 0 );
		}
			
		return true;
	}
	
	public bool AddByte(byte bData)
	{ return m_pBuffer.AddByte( bData ); }
		
	public bool AddShort(short sData)
	{ return m_pBuffer.AddShort( sData ); }
	
	public bool AddUShort(ushort sData)
	{ return m_pBuffer.AddUShort( sData ); }
	
	public bool AddInt(int iData)
	{ return m_pBuffer.AddInt( iData ); }
	
	public bool AddUInt(uint uiData)
	{ return m_pBuffer.AddUInt( uiData ); }
	
	public bool AddFloat(float fData)
	{ return m_pBuffer.AddFloat( fData ); }
	
	public byte[]	GetPacketData()	{ return m_pBuffer.GetData(); }
	public int		GetPacketSize()	{ return m_pBuffer.GetSize(); }
	
	// data
	private Buffer m_pBuffer;
}
