/*
 * Doubly linked list of Node points that holds a route, with head as the first point, tail as the
 * last and size as the count. Adding at the end, inserting after a given node and removing all
 * keep next and prev links in both directions, and update head and tail when an end changes.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ASTERS_Unity{
    public class LinkedList 
    {
        public Node head { get; set; }
        public Node tail { get; set; }
        public int size;

        public LinkedList() {
            this.head = null;
            this.tail = null;
            this.size = 0;
        }
        public LinkedList(Node head) {
            this.head = head;
            this.tail = head;
            this.size = 1;
        }
        public void add_end(Node node) {
            if (this.head == null) {
                this.head = node;
                this.tail = node;
                this.size++;
            } else if (this.head == this.tail) {
                this.tail = node;
                this.head.next = tail;
                this.head.prev = null;
                this.tail.prev = this.head;
                this.size++;
            } else {
                this.tail.next = node;
                node.prev = this.tail;
                this.tail = node;
                this.size++;
            }
        }
        
        public void add_middle(Node prev, Node new_node)
        {
            // Inserts after prev, and when prev is the tail the new node becomes the tail.
            if (prev != this.tail) {

            new_node.next    = prev.next;
            new_node.prev    = prev;
            prev.next        = new_node;
            if(new_node.next != null) {
            new_node.next.prev   = new_node;
            }
             this.size++;
            }else {
                this.tail.next = new_node;
                new_node.prev = this.tail;
                this.tail = new_node;
                this.size++;
            }
        }

        public void remove(Node node)
        {
            if (this.size == 0) { return; }

            // A single-element list is emptied whatever node is passed.
            if (this.size == 1) {
                this.head = null;
                this.tail = null;
                size--;

            } else if (node == head) {
                head = head.next;
                size--;
            } else if (node == this.tail)
            {
                this.tail.prev.next = null;
                this.tail = this.tail.prev;
                size--;

            } else {
                node.prev.next = node.next;
                node.next.prev = node.prev;
                node.prev = null;
                node.next = null;
                size--;

            }

        }


    }
}
