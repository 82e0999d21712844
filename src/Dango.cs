/*
 * Controls one dango projectile: it picks its sprite by kind, squashes the sprite when it sticks,
 * and then follows another transform instead of physics. Initialize must run before ToSmallSprite
 * or Stick, because the active sprite and its initial scale are set only there.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


public class Dango : MonoBehaviour
{
    public enum Kind
    {
        Normal, Special,
    }
	
    //-----------------------//

    [SerializeField] Kind _kind;
    public Kind kind{ get { return this._kind; } }

    [SerializeField] exSprite spriteNormal;
    [SerializeField] exSprite spriteSpecial;
    exSprite sprite;

    [SerializeField] Transform transformDouble;
    public Transform TransformDouble{ get{ return this.transformDouble; } }

    //-----------------------//

    Vector2 initialScale;
    bool followDouble;

    //-----------------------//

    void Start()
    {
        this.followDouble = false;
    }
	
    //-----------------------//
    public void Initialize(Kind k)
    {
        this.sprite = (k == Kind.Normal) ? this.spriteNormal : this.spriteSpecial;
        this.sprite.enabled = true;
        this.initialScale = this.sprite.scale;
        this._kind = k;
    }

    //-----------------------//

    void Update()
    {
        if(this.followDouble){
            // This runs only after Stick: the object is pinned to transformDouble's position
            // passed through MergeZ(-5), and it takes the rotation of that transform's parent.
            this.transform.position = this.transformDouble.position.MergeZ(-5);
            this.transform.localRotation = this.transformDouble.parent.rotation;
        }

    }

    //-----------------------//



	
    //-----------------------//
    public void ToSmallSprite()
    {
        // Cancels a pending ReturnScale so it cannot later overwrite the shrunken scale.
        this.StopCoroutine("ReturnScale");
        this.sprite.scale = this.initialScale * 0.2f;
    }

    //-----------------------//

    public void Stick()
    {
        this.followDouble = true;
        this.sprite.scale = new Vector2(this.initialScale.x * 1.45f, this.initialScale.y * 0.5f);
        StartCoroutine("ReturnScale");
        // Removing the rigidbody hands movement over to Update, which then copies transformDouble
        // every frame.
        Destroy(this.rigidbody);
    }

    System.Collections.IEnumerator ReturnScale()
    {
        yield return new WaitForSeconds(0.001f);
        this.sprite.scale = this.initialScale;
    }


    //-----------------------//

}
