/*
 * Dims every renderer in _renders to alpha 0.3. Each frame it then makes the one chosen by ShowBox
 * pulse its alpha between 0.3 and 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankBoxShow : MonoBehaviour
{
    public Color _color;
    private Color _startColor;
    private Color _needColor;
    private int _type;

    public List<MeshRenderer> _renders = new List<MeshRenderer>();
    /// <summary>
    /// Zero-based index of the pulsing renderer. While it is -1 or outside the list, Update does
    /// nothing.
    /// </summary>
    private int _current = -1;

    public void ShowBox(int index)
    {
        // index is one-based, so ShowBox(1) selects _renders[0]. An index of 0, or one above the
        // count, still dims every box but pulses none.
        _current = index-1;
        for (int i = 0; i < _renders.Count; i++)
        {
            Color tc = _renders[i].material.color;
            tc.a = 0.3f;
            if (i == _current)
            {
                _renders[i].material.color = tc;
                _startColor = new Color(tc.r, tc.g, tc.b, 0.3f);
                _needColor = new Color(tc.r, tc.g, tc.b, 1);
                // _type 0 fades toward full alpha, and 1 fades back toward 0.3.
                _type = 0;
            }
            else
            {
                _renders[i].material.color = tc;
            }
        }
    }

    void Update()
    {
        if (_current >= 0 && _current <= _renders.Count - 1) 
        {
            if (_type == 0)
            {
                // Lerp with factor deltaTime*2 eases toward the target without ever reaching it.
                // For that reason the direction flips once alpha is within 0.1 of the target.
                _renders[_current].material.color = Color.Lerp(_renders[_current].material.color, _needColor, Time.deltaTime * 2);
                if (Mathf.Abs(_renders[_current].material.color.a - _needColor.a) <= 0.1f)
                {
                    _type = 1;
                }
            }
            else 
            {
                _renders[_current].material.color = Color.Lerp(_renders[_current].material.color, _startColor, Time.deltaTime * 2);
                if (Mathf.Abs(_renders[_current].material.color.a - _startColor.a) <= 0.1f)
                {
                    _type = 0;
                }
            }
        }
    }
}
