/*
 * Holds the parts of one multipart PDU message in part-number order and decides when the message
 * is complete or stale. The first part added sets the reference number, part count, scheme and
 * mobile that later parts must match, and its receive time drives expiry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Gsm;

internal class MultipartPduSequence
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		
    private static readonly TimeSpan expirationTimeSpan = TimeSpan.FromMinutes(15);

    private readonly SortedDictionary<int, PduInfo> pduInfoStorage = new SortedDictionary<int, PduInfo>();

    private PduInfo initialPduInfo;

    public MultipartPduSequence()
    {
    }
	
    public bool IsCompleted { get; private set; }
    public bool IsFull { get; private set; }

    public int ReferenceNumber
    {
        get { return initialPduInfo.ReferenceNumber; }
    }

    public bool IsExpired
    {
        // Duration makes the gap absolute, so a receive time more than 15 minutes in the future
        // also counts as expired.
        get { return (DateTime.Now - initialPduInfo.SmsInfo.ReceiveTime).Duration() > expirationTimeSpan; }
    }
	
	public bool Add(PduInfo pduInfo)
	{
	    if (pduInfoStorage.Count == 0)
	    {
		    pduInfoStorage.Add(pduInfo.PartNumber, pduInfo);
		    
		    initialPduInfo = pduInfo;

		    return true;
	    }
		
	    // A repeated part number is refused rather than overwriting the part already stored.
	    if (pduInfo.PartsCount == initialPduInfo.PartsCount && pduInfo.Scheme == initialPduInfo.Scheme && 
	        pduInfo.Mobile == initialPduInfo.Mobile && !pduInfoStorage.ContainsKey(pduInfo.PartNumber))
	    {
	        pduInfoStorage.Add(pduInfo.PartNumber, pduInfo);
	        IsCompleted = CheckCompleted();
		
	        return true;
	    }
		
        logger.Trace("Inconsistent multipart PDU: " + pduInfo.SmsInfo.Pdu);
	    return false;
	}

	public PduInfo[] GetPduInfoArray()
	{
	    return pduInfoStorage.Values.ToArray();
	}

	/// <summary>
	/// Needs exactly PartsCount entries whose sorted keys run 1, 2, 3 and so on. For example, with
	/// PartsCount 3 the keys {1,2,3} pass, while {0,1,2} fail at the first key.
	/// </summary>
	private bool CheckCompleted()
	{
	    if (pduInfoStorage.Count != initialPduInfo.PartsCount)
	        return false;
		
	    int curPartNum = 1;
	    foreach (var partNum in pduInfoStorage.Keys)
	    {
	        if (partNum != curPartNum)
	            return false;

	        curPartNum++;
	    }
		
	    return true;
	}
}
