/*
 * Puzzle subtype with no members of its own, so it behaves exactly like Puzzle.
 */
using UnityEngine;

public class Retangle : Puzzle {

    //
    //	FUNCTIONS
    //
}
