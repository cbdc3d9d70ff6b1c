/*
 * Sets the sprite of the Image on this GameObject, which is looked up on first use.
 * FlowerPresenter passes the sprite for a flower's current growth stage.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;

namespace Dorvimex.Game.Stage.Room0
{
    public class FlowerView : MonoBehaviour
    {
        Image _image;
        Image Image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image> ();
                }

                return _image;
            }
        }
        
        public void ChangeFlowerSprite(Sprite flowerSprite)
        {
            Image.sprite = flowerSprite;
        }
    }
}
