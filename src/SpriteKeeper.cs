/*
 * Exposes sprite references assigned on the component, reached through MonoBehaviourSingleton's
 * Instance, so other code can pick field, banner, background, tribune, face and flag sprites by
 * index.
 */
using UnityEngine;

public class SpriteKeeper : MonoBehaviourSingleton<SpriteKeeper>
{
    public Sprite SprFieldsWhite;
    public Sprite[] SprFields;
    public Sprite[] SprBanners;
    public Sprite[] SprBg;
    public Sprite[] SprTribuneBack;
    public Sprite[] SprTribuneFront;
    public Sprite[] SprTribuneChair;
    public Sprite[] SprTribuneSide;
    public Sprite[] SprFaces;
    public Sprite SprFaceMachine;
    public Sprite SprGift;
    public Sprite[] SprMultiFlags;
}
