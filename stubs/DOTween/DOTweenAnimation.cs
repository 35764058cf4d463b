// Stand-in for DOTween's DOTweenAnimation: a move of its object to endValue set in the scene under an id, which
// waits until DOPlayById plays it.
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id;
        public Vector3 endValue;
        public float duration = 1;
        Tween tween;

        Tween Created()
        {
            if (tween == null)
            {
                tween = transform.DOLocalMove(endValue, duration);
                tween.autoKill = tween.playing = false;
            }
            return tween;
        }

        public void DOPlayById(string id)
        {
            foreach (DOTweenAnimation animation in GetComponents<DOTweenAnimation>())
            {
                if (animation.id == id)
                    animation.Created().playing = true;
            }
        }

        // Puts the object back where its tweens began: the first one's start wins.
        public void DORewind()
        {
            foreach (DOTweenAnimation animation in Enumerable.Reverse(GetComponents<DOTweenAnimation>()))
                animation.Created().Rewind();
        }
    }
}
