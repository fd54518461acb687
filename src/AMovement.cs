/*
 * Base for Rigidbody movers. Per-axis speed limits, acceleration and braking are held in Direction
 * records, which keep separate values for the positive ("Up") and negative ("Down") side of each
 * local axis. Subclasses supply TurnOrder and MoveOrder, usually read from the IController, and
 * implement UpdateTurn and UpdateVelocity. Accelerate and Decelerate read the current local
 * velocity against the limits, and GetAllLocalVelocityChange merges them per axis. InitMovement
 * zeroes both velocities before the subclass Init. UpdateMovement steps with Time.fixedDeltaTime,
 * turn first and then velocity.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Rigidbody))]
public abstract class AMovement : MonoBehaviour {
    /// <summary>
    /// The field defaults for zUp and zDown are overwritten by both constructors. Those
    /// constructors take values in the order xUp, xDown, yUp, yDown, zUp, zDown.
    /// </summary>
    [Serializable]
    public class Direction
    {
        public float zUp = 10;
        public float zDown = 10;
        public float xDown;
        public float xUp;
        public float yUp;
        public float yDown;

        public Direction(float xUp, float xDown, float yUp, float yDown, float zUp, float zDown) {
            this.zUp = zUp;
            this.zDown = zDown;
            this.xDown = xDown;
            this.xUp = xUp;
            this.yUp = yUp;
            this.yDown = yDown;
        }
        /// <summary>
        /// Needs at least six entries in that order. A shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Direction(float[] points) {
            this.xUp = points[0];
            this.xDown = points[1];
            this.yUp = points[2];
            this.yDown = points[3];
            this.zUp = points[4];
            this.zDown = points[5];
        }
    }
    internal IController controller;
    protected Rigidbody mRigidbody;
    /// <summary>
    /// Fetched once and cached. RequireComponent keeps a Rigidbody present on the object.
    /// </summary>
    internal Rigidbody Rigidbody {
        get {
            if (mRigidbody == null) {
                mRigidbody = GetComponent<Rigidbody>();
            }
            return mRigidbody;
        }
    }
    //转动
    internal abstract Vector3 TurnOrder {
        get;
    }
    //移动
    internal abstract Vector3 MoveOrder {
        get;
    }
    /// <summary>
    /// 运动速度
    /// </summary>
    public Vector3 Velocity {
        get {
            return Rigidbody.velocity;
        }
    }
    /// <summary>
    /// 旋转速度
    /// </summary>
    public Vector3 TurnVelocity {
        get {
            return Rigidbody.angularVelocity;
        }
    }

    public Vector3 LocalVelocity {
        get {
            return transform.InverseTransformDirection(Velocity);
        }
    }

    /// <summary>
    /// Gives the signed limit for the side that each axis is ordered toward: the +Up value for a
    /// positive order, -Down for a negative one, and 0 for no order. For example, with the defaults
    /// and MoveOrder (0,0,1), the result is (0,0,20).
    /// </summary>
    public Vector3 MaxLocalVelocity {
        get {
            Vector3 moveTo = MoveOrder;
            Vector3 maxVec = new Vector3(moveTo.x > 0 ? maxVelocity.xUp : moveTo.x < 0 ? -maxVelocity.xDown : 0,
                                        moveTo.y > 0 ? maxVelocity.yUp : moveTo.y < 0 ? -maxVelocity.yDown : 0,
                                        moveTo.z > 0 ? maxVelocity.zUp : moveTo.z < 0 ? -maxVelocity.zDown : 0);
            return maxVec;
        }
    }

    /// <summary>
    /// Gives the local speed as a signed fraction of the limit for its side. For example, z = -5
    /// with zDown = 10 gives -0.5. A zero limit with nonzero speed on that axis gives an infinite
    /// rate.
    /// </summary>
    protected Vector3 VelocityRate {
        get {
            float xRate = 0;
            float yRate = 0;
            float zRate = 0;
            Vector3 localVelocity = LocalVelocity;
            if (localVelocity.x > 0) {
                xRate = localVelocity.x / maxVelocity.xUp;
            } else if (localVelocity.x < 0) {
                xRate = localVelocity.x / maxVelocity.xDown;
            }

            if (localVelocity.y > 0) {
                yRate = localVelocity.y / maxVelocity.yUp;
            } else if (localVelocity.y < 0) {
                yRate = localVelocity.y / maxVelocity.yDown;
            }

            if (localVelocity.z > 0) {
                zRate = localVelocity.z / maxVelocity.zUp;
            } else if (localVelocity.z < 0) {
                zRate = localVelocity.z / maxVelocity.zDown;
            }

            return new Vector3(xRate, yRate, zRate);
        }
    }
    /// <summary>
    /// With these defaults only local z can be driven, with forward faster than reverse. The x and
    /// y axes have no push but brake at 10.
    /// </summary>
    public Direction maxVelocity = new Direction(0, 0, 0, 0, 20, 10);
    public Direction accelerate = new Direction(0, 0, 0, 0, 10, 5);
    public Direction decelerate = new Direction(10, 10, 10, 10, 1, 1);

    /// <summary>
    /// Chooses the configured push from the sign of MoveOrder. When the body already moves the same
    /// way, the push shrinks by 1 minus the clamped rate. For example, zUp 10 at 15 of 20 gives a
    /// rate of 0.75, so the push is 10 × 0.25 = 2.5. Pushing against the motion keeps full
    /// strength. An infinite rate clamps to 1, which leaves no push.
    /// </summary>
    protected virtual Vector3 Accelerate {
        get {
            Vector3 velocityPercent = VelocityRate;
            Vector3 localVelocity = LocalVelocity;
            float x = 0;
            float y = 0;
            float z = 0;
            if (MoveOrder.x > 0) {
                x = accelerate.xUp;
            } else if (MoveOrder.x < 0) {
                x = -accelerate.xDown;
            }
            if(localVelocity.x * x > 0) {
                x *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityPercent.x), 1), 0);
            }
            if (MoveOrder.y > 0) {
                y = accelerate.yUp;
            } else if (MoveOrder.y < 0) {
                y = -accelerate.yDown;
            }
            if (localVelocity.y * y > 0) {
                y *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityPercent.y), 1), 0);
            }
            if (MoveOrder.z > 0) {
                z = accelerate.zUp;
            } else if (MoveOrder.z < 0) {
                z = -accelerate.zDown;
            }

            if (localVelocity.z * z > 0) {
                z *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityPercent.z), 1), 0);
            }

            return new Vector3(x, y, z);
        }
    }
    /// <summary>
    /// Opposes motion on an axis only when the speed lies beyond the ordered signed limit, as
    /// tested below. A stopped axis is never braked.
    /// </summary>
    protected virtual Vector3 Decelerate {
        get {
            Vector3 velocityPercent = VelocityRate;
            float x = 0;
            float y = 0;
            float z = 0;
            Vector3 localVelocity = LocalVelocity;
            Vector3 maxLocalVelocity = MaxLocalVelocity;
            // (max - v)·(-v) > 0 holds when v > max for positive speed, or v < max for negative
            // speed. For example, a limit of 20 at v = 25 gives (-5)(-25) = 125, so the body
            // brakes. At v = 15 it gives 5·(-15) < 0, so there is no brake. With no order, max is
            // 0, so any motion is braked.
            if ((maxLocalVelocity.x - localVelocity.x) * -localVelocity.x > 0) {
                if (velocityPercent.x > 0) {
                    x -= decelerate.xUp;
                } else if (velocityPercent.x < 0) {
                    x += decelerate.xDown;
                } 
                // Scales the brake from half strength at rate 0 to full at the limit, and more
                // beyond it. For example, zUp braking of 1 at rate 1.25 gives -1 × (0.5 + 0.78) ≈
                // -1.28.
                x *= 0.5f + 0.5f * Mathf.Pow((velocityPercent.x), 2);
                if (velocityPercent.x == 0) {
                    x = -localVelocity.x;
                }
            }
            if ((maxLocalVelocity.y - localVelocity.y) * -localVelocity.y > 0) {
                if (velocityPercent.y > 0) {
                    y -= decelerate.yUp;
                } else if (velocityPercent.y < 0) {
                    y += decelerate.yDown;
                }
                y *= 0.5f + 0.5f * Mathf.Pow((velocityPercent.y), 2);
                if (velocityPercent.y == 0) {
                    y = -localVelocity.y;
                }
            }
            if ((maxLocalVelocity.z - localVelocity.z) * -localVelocity.z > 0) {
                if (velocityPercent.z > 0) {
                    z -= decelerate.zUp;
                } else if (velocityPercent.z < 0) {
                    z += decelerate.zDown;
                }
                z *= 0.5f + 0.5f * Mathf.Pow((velocityPercent.z), 2);
                if (velocityPercent.z == 0) {
                    z = -localVelocity.z;
                }
            }
            return new Vector3(x, y, z);
        }
    }

    /// <summary>
    /// By default only yaw has a limit, 90 in each direction.
    /// </summary>
    public Direction maxTurnAngularVelocity = new Direction(0, 0, 90, 90, 0, 0);

    internal abstract Vector3 GetTurnAccelerate();

    /// <summary>
    /// When push and brake have opposite signs, only the brake is used; otherwise they add. For
    /// example, z push 2.5 and brake -1.28 give -1.28, while a push with no brake passes through
    /// unchanged.
    /// </summary>
    internal virtual Vector3 GetAllLocalVelocityChange() {
        float x = 0;
        float y = 0;
        float z = 0;
        Vector3 acio = Accelerate;
        Vector3 dec = Decelerate;
        if (dec.x * acio.x < 0) {
            x = dec.x;
        } else {
            x = dec.x + acio.x;
        }
        if (dec.y * acio.y < 0) {
            y = dec.y;
        } else {
            y = dec.y + acio.y;
        }
        if (dec.z * acio.z < 0) {
            z = dec.z;
        } else {
            z = dec.z + acio.z;
        }

        return new Vector3(x, y, z);
    }

    internal abstract void UpdateVelocity(float deltaTime);

    internal abstract void UpdateTurn(float deltaTime);

    /// <summary>
    /// Zeroes both velocities before the subclass Init, so Init starts from rest.
    /// </summary>
    internal void InitMovement() {
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        Init();
    }

    internal abstract void Init();

    /// <summary>
    /// Uses the fixed step, so this is meant to be called from the physics update. The turn is
    /// applied before the velocity.
    /// </summary>
    public virtual void UpdateMovement() {
        UpdateTurn(Time.fixedDeltaTime);
        UpdateVelocity(Time.fixedDeltaTime);
    }
}
