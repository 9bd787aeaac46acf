using UnityEngine;

// 각종 저장 데이터 base
public class Save
{
	/// <summary>
	/// The ID is fixed at construction; NUM_OF_SAVEID is only the default before the constructor
	/// runs.
	/// </summary>
	public Save(savedefine.eSaveID e) { m_eID = e; }
	
	// Get
	public savedefine.eSaveID GetID() { return m_eID; }

	private savedefine.eSaveID m_eID = savedefine.eSaveID.NUM_OF_SAVEID;
}
