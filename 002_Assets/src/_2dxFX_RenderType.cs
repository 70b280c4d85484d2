/// <summary>
/// Target renderer kind: SpriteRenderer as 0 or UGUI_Image as 1.
/// </summary>
public enum _2dxFX_RenderType
{
    SpriteRenderer  = 0 ,
    UGUI_Image      = 1 ,
}
