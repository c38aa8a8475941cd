/*
 * Fixed-size ring of integers that only becomes usable once Length is set to 1 or more, which
 * allocates the array. Push and Pop step their indices modulo Length.
 */
using System;


namespace Foundation.Forms
{
    class SimpleRingBuffer
    {
        int[] buffer;
        int length = 0;
        bool isValid = false;

        int writePointer = 0;
        int readPointer = 0;

        public SimpleRingBuffer()
        {
        }

        public void Push(int data)
        {
            buffer[writePointer] = data;

            writePointer = (writePointer + 1) % length;
            // Push moves the read index along with the write index; after filling a 3-slot buffer
            // with a, b, c both indices are back at 0, so Pop returns a, the oldest value.
            readPointer = (readPointer + 1) % length;
        }

        /// <summary>
        /// Before the first resize this returns 0.
        /// </summary>
        public int Pop()
        {
            if (!isValid)
                return 0;

            int ret = buffer[readPointer];

            readPointer = (readPointer + 1) % length;

            return ret;
        }

        public int Length
        {
            get { return length; }
            set
            {
                if ((value != Length))
                {
                    Resize(value);
                }
            }
        }

        /// <summary>
        /// Sizes below 1 are ignored. Existing values are copied oldest-first from the read index,
        /// keeping at most the new size of them, then both indices restart at 0.
        /// </summary>
        void Resize(int size)
        {
            if (size < 1)
                return;

            int[] newBuffer = new int[size];

            if (isValid)
            {
                int len = Math.Min(size, length);
                for (int i = 0; i < len; i++)
                    newBuffer[i] = buffer[(i + readPointer) % length];
            }

            buffer = newBuffer;

            isValid = true;
            length = size;
            readPointer = 0;
            writePointer = 0;
        }
    }
}
