/*
 * Forwards ball events to the body and both hands so they animate together, and plays the powerup
 * particle only between BoostStart and BoostEnd. The body gets the jump progress and the flip
 * flag; the hands get only the progress.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public Body body;
    public Hand leftHand;
    public Hand rightHand;
    public ParticleSystem powerupParticle;

    private void Start()
    {
        powerupParticle.Stop();
    }

    public void Jumped(float percentage, bool isToDoRotateAnim)
    {
        body.Jumped(percentage, isToDoRotateAnim);
        leftHand.BallJumped(percentage);
        rightHand.BallJumped(percentage);
    }

    public void JumpStart()
    {
        body.JumpStart();
    }

    public void BoostStart()
    {
        body.BoostStart();
        leftHand.BoostStart();
        rightHand.BoostStart();

        powerupParticle.Play();
    }

    public void Boosting(float percentage)
    {
        body.Boosting(percentage);
    }

    public void BoostEnd()
    {
        body.BoostEnd();

        powerupParticle.Stop();
    }
}
