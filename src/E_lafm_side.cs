/// <summary>
/// The side a LAFM_MainScr bar grows from, toward the opposite one.
/// </summary>
public enum E_lafm_side
{
    Left_right,
    Right_left,
    Down_up,
    Up_down
}
