using UnityEngine;

/// <summary>
/// Window lifecycle: Open, then BeginClose before Close.
/// </summary>
public interface IWindow
{
    ///< summary>
    ///窗口.打开调用
    ///</summary>
    void Open();

    ///< summary>
    ///窗口.在关闭前调用.
    ///</summary>
    bool BeginClose();

    ///< summary>
    ///窗口.关闭调用
    ///</summary>
    void Close();
}
