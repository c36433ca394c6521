/*
 * Holds one State, given to the constructor or left null by the parameterless one.
 */
using UnityEngine;

namespace ASTERS {
    public class State_Controller {
        private State held_state;

        public State_Controller() {
            held_state = null;
        }

        public State_Controller(State ss) {
            held_state = ss;
        }

        public void update_State(State new_state) {

        }

    }
}
