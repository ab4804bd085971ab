/*
 * Stage root that registers itself with LevelController.Instance on Awake and shows or hides its
 * collectable items together with itself.
 */
using UnityEngine;

#pragma warning disable 0649
public class StageController : BaseMonoBehaviour
{
    // Dependency injection
    [Header("StageController")]
    public Transform spawnPoint;
    public CollectableItemsController collectableItemsController;

    void Awake()
    {
        // LevelController.Instance must already exist when this Awake runs.
        LevelController.Instance.RegisterStageController(this);
    }

    public override void Show()
    {
        base.Show();

        collectableItemsController.Show();
    }

    public override void Hide()
    {
        base.Hide();

        collectableItemsController.Hide();
    }
}
