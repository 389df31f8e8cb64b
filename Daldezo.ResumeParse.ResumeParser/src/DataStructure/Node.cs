/*
 * A node for a doubly linked list that holds one comparable value and links to its next and
 * previous nodes. Nothing here keeps the two links consistent, so code that sets Next on one node
 * must also set Prev on the other.
 */
using System;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public class Node<T> where T : IComparable<T>
    {
        private T data;
        private Node<T> next;
        private Node<T> prev;

        public T Data
        {
            get { return data; }
            set { data = value; }
        }

        public Node<T> Next
        {
            get { return next; }
            set { next = value; }
        }

        public Node<T> Prev
        {
            get
            {
                return prev;
            }
            set
            {
                prev = value;
            }
        }

        public Node()
        {
            data = default(T);
            next = null;
            prev = null;
        } 
        
        public Node(T t)
        {
            data = t;
            next = null;
            prev = null;
        }

        public Node(T t,Node<T> next,Node<T> prev)
        {
            data = t;
            this.next = next;
            this.prev = prev;
        }

        public override string ToString()
        {
            // A missing neighbour prints as default(T), so a null link looks the same as a
            // neighbour that holds the default value.
            T prev = this.prev != null ? this.prev.data : default(T);
            T next = this.next != null ? this.next.data : default(T);
            return string.Format("Data:{0},Prev:{1},Next:{2}", data,prev,next);
        }
    }

}
