/*
 * Holds two fixed-capacity containers. Pool<T> keeps every registered item in m_tData and the free
 * ones on the array stack m_pStack, with m_iTop counting them. Regist adds to both, NewInstance
 * pops, DeleteInstance pushes back and ReRack refills the stack from the registry. Queue<T> is a
 * ring buffer over one array, tracked by its front slot and item count, and can be pushed and
 * popped at both ends.
 */
using System.Collections;
using UnityEngine;

//
// Pool
//
public class Pool< T >
{
	// methods
	public Pool(int iMaxSize)
	{
		m_iMaxSize	= iMaxSize;
		m_iTop		= 0;
		m_tData		= new ArrayList();
		m_pStack	= new T[ iMaxSize ];
	}
	
	public void Delete()
	{
		m_tData.Clear();
		m_tData	= null;
		m_pStack = null;
	}
	
	public bool Regist(T e)
	{
		// A new item goes straight onto the free stack, so NewInstance can hand it out at once.
		if( m_tData.Count >= m_iMaxSize )
			return false;
			
		m_tData.Add( e );
		m_pStack[ m_iTop ] = e;
		
		m_iTop++;
		
		return true;
	}

	
	/// <summary>
	/// Only the upper bound is checked; a negative index reaches the ArrayList, which throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public T Get(int iIndex)
	{
		if( iIndex >= m_tData.Count )
		{
			Debug.Log( "Pool.Get() - error - if(index >= m_tData.Count)" );
			return default(T);
		}
		
		return (T)(m_tData[iIndex]);
	}

	public void Clear()
	{
		// The stack array keeps its old references; only the counts reset.
		m_tData.Clear();
		m_iTop			= 0;
	}
	
	public int GetSize()
	{ return m_tData.Count; }
	public int GetMaxSize()
	{ return m_iMaxSize; }

	// Tool.

	public bool IsEmptyStack()
	{ return ( m_iTop <= 0 ) ? true : false; }
	public T NewInstance()
	{
		// Last in, first out: after registering a, b and c, two calls return c and then b, and
		// default(T) comes back once the stack is empty.
		if( m_iTop <= 0 )
			return default( T );
			
		m_iTop--;

		return m_pStack[ m_iTop ];
	}
	public void DeleteInstance(T pIn)
	{
		// Pushes stop at the registered count. Items are not checked, so one item returned twice
		// sits on the stack twice.
		if( m_iTop >= m_tData.Count )
			return;
			
		m_pStack[ m_iTop ] = pIn;
		m_iTop++;
	}
	
	/// <summary>
	/// Marks every registered item free again in registration order, whether or not a caller still
	/// holds it.
	/// </summary>
	public void ReRack()
	{
		int iCount = m_tData.Count;
		
		for( int i = 0 ; i < iCount ; ++i )
		{
			m_pStack[ i ] = (T)(m_tData[ i ]);
		}
		
		m_iTop = iCount;
	}

	// data
	private	int			m_iMaxSize;
	private	int			m_iTop;
	private	ArrayList	m_tData;
	
	private T[]			m_pStack;
}



//
// Queue
//

public class Queue< T >
{
	public Queue(int iMaxSize)
	{
		m_iMaxSize = iMaxSize;
		m_pData = new T[ iMaxSize ];
	}
	
	public void Clear()
	{
		m_iFrontIndex	= 0;
		m_iCurSize		= 0;
	}
	
	public void Delete()
	{
		m_pData			= null;
		
		m_iFrontIndex	= 0;
		m_iCurSize		= 0;
	}

	public int GetMaxSize()
	{ return m_iMaxSize; }
	
	public bool IsEmpty()
	{
		if( m_iCurSize <= 0 )
			return true;
		
		return false;
	}

	public bool IsFull()
	{
		if( m_iCurSize >= m_iMaxSize )
			return true;
		
		return false;
	}

	public T GetStatic(int iIndex)
	{
		// Reads a raw slot regardless of front and size, so it can return a popped or never-filled
		// slot.
		if( iIndex >= m_iMaxSize )
		{
			Debug.Log( "Queue.Get() - error - if(iIndex >= m_iMaxSize)" );
			return default(T);
		}
		
		T retVal = m_pData[ iIndex ];

		return retVal;
	}

	public bool IsExistDynamic(int iIndex)
	{
		if( iIndex < 0 || iIndex >= m_iCurSize )
		{
			return false;
		}

		return true;
	}
	public T GetDynamic(int iIndex)
	{
		if( iIndex >= m_iCurSize )
			return default( T );

		// One subtraction is enough to wrap, as both terms are below m_iMaxSize: with capacity 4
		// and front 3, index 2 reads slot 1.
		int iRealIndex = m_iFrontIndex + iIndex;

		if( iRealIndex >= m_iMaxSize )
			iRealIndex -= m_iMaxSize;

		T retVal = m_pData[ iRealIndex ];

		return retVal;


	}

	public T GetFront()
	{
		if( m_iCurSize <= 0 )
			return default( T );

		T retVal = m_pData[ m_iFrontIndex ];

		return retVal;
	}

	public bool PushFront(T pIn)
	{
		if( m_iCurSize >= m_iMaxSize )
			return false;

		m_iFrontIndex --;

		if( m_iFrontIndex < 0 )
			m_iFrontIndex = m_iMaxSize - 1;

		m_pData[ m_iFrontIndex ] = pIn;

		m_iCurSize ++;

		return true;
	}

	public T GetBack()
	{
		if( m_iCurSize <= 0 )
			return default( T );

		int iIndex = m_iFrontIndex + ( m_iCurSize - 1 );

		if( iIndex >= m_iMaxSize )
		{
			iIndex -= m_iMaxSize;
		}

		T retVal = m_pData[ iIndex ];

		return retVal;
	}

	public bool PushBack(T pIn)
	{
		if( m_iCurSize >= m_iMaxSize )
			return false;

		int iIndex = m_iFrontIndex + m_iCurSize;

		if( iIndex >= m_iMaxSize )
			iIndex -= m_iMaxSize;

		m_pData[ iIndex ] = pIn;

		m_iCurSize ++;

		return true;
	}

	public void PopBack()
	{
		if( m_iCurSize <= 0 )
			return;
		// Only the count shrinks; the slot keeps its reference until overwritten.
		m_iCurSize--;
	}

	public bool PopFront()
	{
		if( m_iCurSize <= 0 )
			return false;

		m_iFrontIndex ++;

		if( m_iFrontIndex >= m_iMaxSize )
			m_iFrontIndex = 0;

		m_iCurSize --;

		return true;
	}

	/// <summary>
	/// Removes the first item that equals elem and shifts the later items toward the front. The
	/// loop walks from the front and wraps past the end of the array. elem must not be null.
	/// </summary>
	public void Pop( T elem )
	{
		if( m_iCurSize <= 0 )
			return;

		// iBackIndex can pass m_iMaxSize, hence the % on each array index below.
		int iBackIndex = m_iFrontIndex + m_iCurSize;

		for( int i = m_iFrontIndex ; i < iBackIndex ; ++i )
		{
			if( elem.Equals( m_pData[ i % m_iMaxSize ] ) )
			{
				if( m_iFrontIndex == i )
				{
					PopFront();
				}
				else
				if( i == iBackIndex - 1 )
				{
					PopBack();
				}
				else
				{
					// Shifts the later items one slot toward the front. With capacity 5, front 3
					// and size 4, the items fill slots 3,4,0,1; removing slot 4 copies slot 0 into
					// 4 and slot 1 into 0, leaving 3,4,0.
					for( int j = i ; j < iBackIndex ; ++j )
					{
						if( j + 1 < iBackIndex )
						{
							m_pData[ j % m_iMaxSize ] = m_pData[ ( j + 1 ) % m_iMaxSize ];
						}
					}
					m_iCurSize--;
				}

				break;
			}
		}
	}

	public T GetFrontAndPop()
	{
		if( m_iCurSize <= 0 )
			return default( T );

		T retVal = m_pData[ m_iFrontIndex ];

		m_iFrontIndex ++;

		if( m_iFrontIndex >= m_iMaxSize )
			m_iFrontIndex = 0;

		m_iCurSize --;

		return retVal;
	}
	
	public int GetSize()
	{
		return m_iCurSize;
	}

	// data
	private T[]	m_pData;

	private int	m_iMaxSize;

	private int	m_iFrontIndex;
	private int m_iCurSize;
}
