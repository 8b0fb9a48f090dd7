/*
 * Collects multipart SMS PDUs into sequences keyed by their reference number. Register files each
 * part into its sequence. PopCompletedSequences hands out finished sequences as part arrays and
 * forgets them, and PurgeExpired drops stale unfinished ones.
 */
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Communications.Gsm;

using System.Linq;
using System.Collections.Generic;

internal class MultipartPduManager
{
    private readonly Dictionary<int, MultipartPduSequence> sequenceStorage = new Dictionary<int, MultipartPduSequence>();

    public MultipartPduManager()
    {
    }
	
	/// <summary>
	/// The first part seen for a reference number creates its sequence. Returns false when that
	/// sequence rejects the part, and the rejected part is then not kept.
	/// </summary>
	public bool Register(PduInfo pduInfo)
	{
	    MultipartPduSequence pduSequence;
	    
	    if (!sequenceStorage.TryGetValue(pduInfo.ReferenceNumber, out pduSequence))
	    {
	        pduSequence = new MultipartPduSequence();
	        sequenceStorage.Add(pduInfo.ReferenceNumber, pduSequence);
	    }

	    return pduSequence.Add(pduInfo);
	}

    public PduInfo[][] PopCompletedSequences()
	{
	    // ToArray takes a snapshot of the matches first, because removing entries from the
	    // dictionary while enumerating its values would throw.
	    var completedSequences = sequenceStorage.Values.Where(sequence => sequence.IsCompleted).ToArray();

	    foreach (var sequence in completedSequences)
	    {
	        sequenceStorage.Remove(sequence.ReferenceNumber);
	    }

	    return completedSequences.Select(sequence => sequence.GetPduInfoArray()).ToArray();
	}

	public void PurgeExpired()
	{
	    var expiredSequences = sequenceStorage.Values.Where(sequence => sequence.IsExpired).ToArray();

	    foreach (var sequence in expiredSequences)
	    {
	        sequenceStorage.Remove(sequence.ReferenceNumber);
	    }
	}

	internal PduInfo[][] GetRegisteredSequences()
	{
	    return sequenceStorage.Values.Select(seq => seq.GetPduInfoArray()).ToArray();
	}
}
