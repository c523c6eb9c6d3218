// Stand-in for PUN 2's PhotonStream (Photon.Pun; the Photon library is not available here): the
// ordered values one OnPhotonSerializeView call writes on the owner's copy of a view and the other
// copies read back, in the same order, as a queue of objects.
using System.Collections.Generic;
using UnityEngine;

namespace Photon.Pun
{
    public class PhotonStream
    {
        private readonly bool m_Write;
        private readonly Queue<object> m_Data;

        /// <summary>
        /// A writing stream (write true, starts empty) or a reading stream over incomingData,
        /// read from the first value.
        /// </summary>
        public PhotonStream(bool write, object[] incomingData)
        {
            m_Write = write;
            m_Data = (null == incomingData) ? new Queue<object>() : new Queue<object>(incomingData);
        }

        public bool IsWriting
        {
            get { return m_Write; }
        }

        /// <summary>Values written and not read.</summary>
        public int Count
        {
            get { return m_Data.Count; }
        }

        /// <summary>Appends one value to a writing stream.</summary>
        public void SendNext(object obj)
        {
            if (!m_Write)
            {
                Debug.LogError("PhotonStream.SendNext: the stream is reading, not writing.");
                return;
            }
            m_Data.Enqueue(obj);
        }

        /// <summary>The next value of a reading stream; null once it is used up.</summary>
        public object ReceiveNext()
        {
            if (m_Write)
            {
                Debug.LogError("PhotonStream.ReceiveNext: the stream is writing, not reading.");
                return null;
            }
            if (0 == m_Data.Count)
            {
                Debug.LogError("PhotonStream.ReceiveNext: no more values in the stream.");
                return null;
            }
            return m_Data.Dequeue();
        }

        /// <summary>The values still in the stream, in order (what a writing stream sends).</summary>
        public object[] ToArray()
        {
            return m_Data.ToArray();
        }
    }
}
