/*
 * Moves a point by a speed and heading on each call, optionally turns it toward a target by at
 * most DirectionSpeed per call, and reports whether it lies inside a rectangle around the target.
 * Initialize sets up an instance, and process is then called once per step.
 */
using UnityEngine;
using System;

public class Homing {
	public Vector2 Position;
	public Vector2 PositionStart;
	public Vector2 PositionTarget;
	public Vector2 TargetHitCenter;
	public Vector2 TargetHitSize;
	public float Speed;
	public float SpeedMin;
	public float SpeedMax;
	public float Acceleration;
	public float Direction;
	public float DirectionSpeed;

	public Homing() {
	}

	public bool process(bool trace) {
		// Direction is in units of π radians, so the range (-1, 1] is a full turn. Sine feeds x
		// and cosine feeds y, so 0 moves along +y and 0.5 along +x.
		Vector2 speedPosition = new Vector2(Mathf.Sin(Direction * (float)Math.PI) * Speed, Mathf.Cos(Direction * (float)Math.PI) * Speed);
		this.Position += speedPosition;
		Speed += Acceleration;
		Utility.LimitCheck(ref Speed, SpeedMin, SpeedMax);

		if (trace) {
			// Atan2 with its arguments swapped gives the target heading in the same half-turn
			// units. Subtracting Direction gives the signed turn still needed, wrapped into (-1,
			// 1]: Direction 0.9 and target -0.9 give -1.8, which becomes 0.2.
			float directionTarget = Mathf.Atan2(PositionTarget.x - Position.x, PositionTarget.y - Position.y) / (float)Math.PI;
			directionTarget -= Direction;
			if (directionTarget > 1.0f) {
				directionTarget -= 2.0f;
			}
			else if (directionTarget <= -1.0f) {
				directionTarget += 2.0f;
			}
			float turn = Mathf.Abs(directionTarget);

			if (directionTarget != 0.0f) {
				// Magnitude divided by the signed value yields +1 or -1, and the zero check keeps
				// this division defined.
				float direction = turn / directionTarget;
				float directionSpeed = DirectionSpeed;
				if (turn > directionSpeed) {
					turn = directionSpeed;
				}
				Direction += turn * direction;
				if (Direction > 1.0f) {
					Direction -= 2.0f;
				}
				else if (Direction <= -1.0f) {
					Direction += 2.0f;
				}
			}
		}
		// A hit is measured against TargetHitCenter, and TargetHitSize is a half-extent on each
		// axis.
		float diffx = Mathf.Abs(TargetHitCenter.x - Position.x);
		float diffy = Mathf.Abs(TargetHitCenter.y - Position.y);
		return diffx <= TargetHitSize.x && diffy <= TargetHitSize.y;
	}

	public static Homing Initialize(Vector2 position, Vector2 positionTarget, Vector2 targetHitOffset, Vector2 targetHitSize, float speed, float speedMin, float speedMax, float acceleration, float direction, float directionSpeed) {
		Homing m = new Homing();
		m.Position = m.PositionStart = position;
		m.PositionTarget = positionTarget;
		m.TargetHitCenter = positionTarget + targetHitOffset;
		m.TargetHitSize = targetHitSize;
		m.Speed = speed;
		m.SpeedMin = speedMin;
		m.SpeedMax = speedMax;
		m.Acceleration = acceleration;
		m.Direction = direction;
		m.DirectionSpeed = directionSpeed;
		return m;
	}
}
