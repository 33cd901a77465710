/*
 * Keeps a first-in, first-out queue of message units. Each unit bundles an id string, a long,
 * window parameters and a list of longs, and the array and list are stored by reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MsgSystemQueue
{

	private Queue msgQueue = new Queue ();

	public class MSG_UNIT
	{
	
		public string MSGS_ID ;
		public long cmdid ;
		public object[] winParam ;
		public List<long> xxxlist ;
		
		
	}
	
	public MsgSystemQueue ()
	{

	}

	public void EnQueue (string MSGS_ID , long cmdid, object[] winParam , List<long> xxxlist)
	{
		MSG_UNIT newUnit = new MSG_UNIT ();
		newUnit.MSGS_ID = MSGS_ID;
		newUnit.cmdid = cmdid;
		newUnit.winParam = winParam;
		newUnit.xxxlist = xxxlist;
		msgQueue.Enqueue(newUnit);
	}

	public long GetSize ()
	{
		return msgQueue.Count;
	}

	public MSG_UNIT DeQueue ()
	{
		// Queue.Dequeue throws InvalidOperationException on an empty queue, so check IsEmpty
		// first.
		return (MSG_UNIT)msgQueue.Dequeue();
	}

	public bool IsEmpty ()
	{
		if (msgQueue.Count == 0)
		{
			return true;
		} 
		return false;
	}

}
