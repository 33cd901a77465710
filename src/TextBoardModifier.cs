/*
 * Maps a grade to a CCText modifier: grade n returns list entry n - 1, so grade 3 gives entry 2,
 * or null when the list has fewer than three entries.
 */
using UnityEngine;
using System.Collections.Generic;

//텍스트 보드 Grade등급에 따라 모양을 다르게 만듬.
public class TextBoardModifier : MonoBehaviour
{ 
    public List<CCTextModifier> m_TextModifier = new List<CCTextModifier>();

    public CCTextModifier GetTextModifier( long Grade)
    {
        --Grade;
        int grade = (int)Grade;

        if (m_TextModifier.Count > grade)
        {
            return m_TextModifier[grade];
        }

        return null;
    }
}
