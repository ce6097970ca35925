/*
 * Asset that only holds an array of sprites assigned in the Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HelpPicSprites", menuName = "ScriptableObjects/HelpPics/SpritesList", order = 4)]
public class HelpPicSpritesList : ScriptableObject
{
    [SerializeField] public Sprite[] helpPicSprites;
}
