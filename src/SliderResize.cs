/*
 * Switches a slider between two fixed height layouts. Each keeps the current widths and only
 * changes heights.
 */
using UnityEngine;

public class SliderResize : MonoBehaviour
{
    public UIWidget MainWidget;
    public UIWidget ForeWidget;
    public UIWidget BackWidget;

    public BoxCollider ForeBox;
    public BoxCollider BackBox;

    public void ResizeFB()
    {
        // Widths are read back from localSize, truncated to int, so only the heights change: 102
        // for the main widget and 70 for the fore and back bars.
        MainWidget.SetDimensions((int)MainWidget.localSize.x, 102);
        ForeWidget.SetDimensions((int)ForeWidget.localSize.x, 70);
        BackWidget.SetDimensions((int)BackWidget.localSize.x, 70);

        // Vector3 is a struct, so the size is copied, edited and written back; setting y keeps the
        // touch area as tall as the bar.
        Vector3 vec = ForeBox.size;
        vec.y = 70;
        ForeBox.size = vec;

        vec = BackBox.size;
        vec.y = 70;
        BackBox.size = vec;
    }

    public void ResizeGC()
    {
        // Same as ResizeFB, with the taller layout of 150 for the main widget and 118 for the
        // bars.
        MainWidget.SetDimensions((int)MainWidget.localSize.x, 150);
        ForeWidget.SetDimensions((int)ForeWidget.localSize.x, 118);
        BackWidget.SetDimensions((int)BackWidget.localSize.x, 118);

        Vector3 vec = ForeBox.size;
        vec.y = 118;
        ForeBox.size = vec;

        vec = BackBox.size;
        vec.y = 118;
        BackBox.size = vec;
    }
}
