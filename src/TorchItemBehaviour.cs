/*
 * A dropped item counts down its life each frame while it lies on the ground. When the life runs
 * out, a server item is first removed from TorchItemManager's id map and then the item is removed.
 * When the living local PC comes within PICKUP_DIST, a server item sends one pickup request, while
 * an offline item takes effect at once and is passed to PickUpItem. After PickedUp, the item flies
 * to the picker for FLY_TIME seconds and is then returned to its pool or destroyed. Drop re-arms a
 * pooled object, and DestroyItem acts only once per Drop.
 */
using UnityEngine;

/// <summary>
/// An item lying on the ground. The local PC picks it up by walking over it: offline at once,
/// online by asking the server (PickUpItemAns then calls TorchPCLocalController.PickUpItem).
/// </summary>
public class TorchItemBehaviour : MonoBehaviour
{
	public TorchItemDef.ItemData _itemData;
	// server item id, 0 for an offline drop
	public int _itemId;

	const float PICKUP_DIST = 1.5f;
	const float FLY_TIME = 0.3f;

	bool _active;
	bool _onGround;
	bool _pickUpRequested;
	float _lifeTime;
	Transform _picker;
	float _flyTime;

	public void Drop(float lifeTime)
	{
		_active = true;
		_onGround = true;
		_pickUpRequested = false;
		_lifeTime = lifeTime;
		_picker = null;
	}

	void Update()
	{
		if (null != _picker)
		{
			// fly to the picker, then leave
			_flyTime += Time.deltaTime;
			// The step fraction grows from 0 to 1 over FLY_TIME, so each frame closes a larger
			// share of the gap. For example, at 0.15 s it moves half the remaining distance, and
			// from 0.3 s it lands on the picker.
			transform.position += (_picker.position - transform.position) * Mathf.Min(1f, _flyTime / FLY_TIME);
			if (_flyTime >= FLY_TIME)
			{
				_picker = null;
				DestroyItem();
			}
			return;
		}

		if (false == _onGround)
		{
			return;
		}

		_lifeTime -= Time.deltaTime;
		if (_lifeTime <= 0f)
		{
			if (0 != _itemId)
			{
				TorchItemManager.Instance.RemovePublicItem(_itemId);
			}
			DestroyItem();
			return;
		}

		Transform localPC = ObjectManager.Instance.GetLocalPC();
		// _pickUpRequested is set only when the send succeeds. A sent request waits for the answer
		// without resending, and a failed send lets the next frame try again.
		if (null == localPC || _pickUpRequested)
		{
			return;
		}

		Vector3 delta = localPC.position - transform.position;
		// Height is ignored, so only the horizontal distance decides the pickup.
		delta.y = 0f;
		if (delta.magnitude > PICKUP_DIST)
		{
			return;
		}

		TorchPCLocalController pc = localPC.GetComponent<TorchPCLocalController>();
		if (null == pc || pc.GetCharState() == TorchCharacterController.eCharState.e_Dead)
		{
			return;
		}

		if (0 != _itemId)
		{
			_pickUpRequested = Network.Instance.SendPickUpItemReq((uint)_itemId, _itemData.id);
			return;
		}

		useImmediate(pc);
		pc.PickUpItem(this, 0);
	}

	// gold, gem, BP and balls take effect on an offline pickup
	void useImmediate(TorchPCLocalController pc)
	{
		if (false == _itemData.useImmediate)
		{
			return;
		}

		// This rounds to the nearest integer: a roll of 3.6 gives 4 and 3.4 gives 3.
		int amount = (int)(Random.Range(_itemData.unionValueMin, _itemData.unionValueMax) + 0.5f);
		switch (_itemData.category)
		{
		case TorchItemDef.ItemCategory.Gold:
			// The gold is scaled by the drop multiplier and rounded again, e.g. an amount of 10 at
			// 1.2 gives 12.
			pc.UpdateGold((int)(amount * PridaRix.JDGameData.DropGoldQuantityPer + 0.5f));
			return;
		case TorchItemDef.ItemCategory.Gem:
			pc.UpdateGem(amount);
			return;
		}

		if (_itemData.id == TorchItemDef.ItemType.BP)
		{
			PridaRix.JDGameData.BP += (uint)amount;
		}
		else if (_itemData.id == TorchItemDef.ItemType.HealthBall)
		{
			pc.AddHP(amount);
		}
		else if (_itemData.id == TorchItemDef.ItemType.ManaBall)
		{
			pc.AddMana(amount);
		}
		else
		{
			pc.UseItem(_itemData, 0f);
		}
	}

	public void PickedUp(Transform picker)
	{
		_onGround = false;
		_picker = picker;
		_flyTime = 0f;
	}

	/// <summary>
	/// The _active guard makes repeated calls, such as expiry after a pickup, do nothing until the
	/// next Drop.
	/// </summary>
	public void DestroyItem()
	{
		if (false == _active)
		{
			return;
		}
		_active = false;
		_onGround = false;
		_picker = null;

		GameObjectPool pool = GameObjectPoolManager.Instance.GetItemPool(_itemData.id);
		// The object is destroyed outright when there is no pool for the item or the pool does not
		// take it back.
		if (null == pool || false == pool.Destroy(gameObject))
		{
			Destroy(gameObject);
		}
	}

	public virtual void Use(TorchPCLocalController pc)
	{
	}
}
