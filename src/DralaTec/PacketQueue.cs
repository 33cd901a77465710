#region Copyright

//=============================================================================
//				Buffer Queue
//=============================================================================
#endregion

#region Using
using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace DralaTec
{
    /// <summary>
    /// Fixed-capacity circular byte queue in which bytes enter after the newest element and leave
    /// from _queueStart, wrapping at the array end. Initialize must run before any call except
    /// Length, because the array is null until then.
    /// </summary>
    public class PacketQueue
    {
        private int _noofElements;
        /// <summary>
        /// Index of the oldest byte; NextIndex derives the write position from this and
        /// _noofElements.
        /// </summary>
        private int _queueStart;
        private byte[] _queueArray;
        private object _lock = new object();

        public PacketQueue()
        {
        }

        public int Length
        {
            get
            {
                return _noofElements;
            }
        }

        /// <summary>
        /// Returns false without adding anything when length exceeds the free space; src must hold
        /// at least length bytes.
        /// </summary>
        public bool Add(int length, byte[] src)
        {
            if (length > GetFreeLength())
            {
                return false; //Error 예외처리
            }

            lock (_lock)
            {
                for (int i = 0; i < length; i++)
                {
                    if (Enqueue(src[i]) == false)
                        return false;
                }
            }
            return true;
        }

        //데이터 가져오기 (큐의 front부터 length만큼 꺼내기)
        public bool Get(int length, byte[] dest)
        {
            // Removes bytes oldest first into dest from index 0; asking for more than is stored
            // returns false and leaves the queue unchanged.
            if (length > GetLength())
            {
                return false; //Error 예외처리
            }

            lock (_lock)
            {
                for (int i = 0; i < length; i++)
                {
                    if (Dequeue(out dest[i]) == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies like Get but removes and zeroes nothing, so a following Get of the same length
        /// returns the same bytes.
        /// </summary>
        public bool Peek(int length, byte[] dest)
        {
            if (length > GetLength())
                return false; //Error 예외처리

            int index = _queueStart;

            lock (_lock)
            {

                for (int i = 0; i < length; i++)
                {
                    dest[i] = _queueArray[index];

                    // Wraps from the last slot back to slot 0, matching Dequeue.
                    index = index == _queueArray.Length - 1 ? 0 : index + 1;
                }
            }

            return true;
        }

        //사용설정된 길이 반환
        public int GetLength()
        {
            return Length;
        }

        //여유 길이 반환
        public int GetFreeLength()
        {
            // Capacity minus stored bytes; this throws NullReferenceException if Initialize has
            // not run.
            return _queueArray.Length - Length;
        }

        public int NextIndex()
        {
            int n = _queueStart + _noofElements;
            // Example: with capacity 8, start 6 and 3 bytes stored, n is 9, which wraps to slot 1.
            return n >= _queueArray.Length ? n - _queueArray.Length : n;
        }

        public void Initialize(int Size)
        {
            lock (_lock)
            {
                // Replaces the array, discarding any stored bytes.
                _queueArray = new byte[Size];
                _queueStart = 0;
                _noofElements = 0;
            }
        }

        private bool Enqueue(byte NewMember)
        {
            if (_queueArray.Length == _noofElements)
                return false;

            _queueArray[NextIndex()] = NewMember;
            _noofElements++;

            return true;
        }

        private bool Dequeue(out byte resultbyte)
        {
            if (_noofElements == 0)
            {
                resultbyte = 0;
                return false;
            }

            resultbyte = _queueArray[_queueStart];
            // Freed slots are set to zero, which is what Print shows for them.
            _queueArray[_queueStart] = 0;
            _queueStart = (_queueStart == _queueArray.Length - 1 ? 0 : _queueStart + 1);
            _noofElements--;

            return true;
        }

        public void Print()
        {
            int i = 0;
            foreach (byte buffer in _queueArray)
            {
                // Prints every slot, free ones included, as a two-digit value and its slot number,
                // e.g. "07 index:3", with no separator between entries.
                Console.Write("{0:D2} index:" + i, buffer);
                i++;
            }
            Console.WriteLine();
        }
    }
}
