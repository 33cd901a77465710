using System;

// A side and a row on the battle screen, as flags: a banner's place is a side and a row
// (LEFT_TOP), and ActionBattleStartGWar.IsContainTypeReq tests the bits. SGD_LEFT and SGD_RIGHT
// are the sides under another name.
[Flags]
public enum SGDirection
{
    LEFT = 1, RIGHT = 2, TOP = 4, MIDDLE = 8, BOTTOM = 16, SGD_LEFT = LEFT, SGD_RIGHT = RIGHT,
    LEFT_TOP = LEFT | TOP, LEFT_MIDDLE = LEFT | MIDDLE, LEFT_BOTTOM = LEFT | BOTTOM,
    RIGHT_TOP = RIGHT | TOP, RIGHT_MIDDLE = RIGHT | MIDDLE, RIGHT_BOTTOM = RIGHT | BOTTOM
}

// Whose battle objects: one's own side or the opponent's.
public enum SGTarget { HIMSELF, ANOTHER_01 }
