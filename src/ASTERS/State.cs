/*
 * Pairs a State_Abstract script with an integer Id, -1 when none is given, and hands out that
 * script's coroutine for the caller to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ASTERS {
    public class State {
        public State_Abstract _currentScript { get; set; }
        public int Id { get; set; }
        public int running = 0;

        //creates a state without an id (-1)
        public State(State_Abstract c) {
            _currentScript = c;
            Id = -1;
        }

        //creates a state with a specific id
        public State(State_Abstract c, int Id) {
            _currentScript = c;
            this.Id = Id;
        }

        public State_Abstract get_action() {
            return _currentScript;
        }

        public IEnumerator getCoroutine() {
            // Through the State_Abstract reference this reaches the base get_coroutine, which
            // returns the subclass's _coroutine.
            return _currentScript.get_coroutine();
        }

        public void set_state(State_Abstract I, int id) {
            Id = id;
            _currentScript = I;
        }
    }
}
