// The Unity player's part: builds the scene from src/ and runs it on typed commands.
using UnityEngine;
using UnityEngine.UI;

// Scene object named after the control, so a "click" command can reach it through GameObject.Find.
T Ui<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

GameObject Item(int tier, GameObject next, float x = 0)
{
	// The second argument keeps this item out of the scene list, so it is never updated or
	// printed, only copied.
	var g = new GameObject("Item" + tier, true) { tag = "Red" + tier };
	g.transform.position = new Vector2(x, 0);
	g.AddComponent<Collider2D>();
	// ovo gets the next tier's item, or the item itself when there is none: tier 1 leads to 2, 2
	// leads to 3, and 3 leads to itself.
	var d = g.AddComponent<DragDrop>();
	(d.Value, d.RedTag, d.BlueTag, d.ovo) = (tier, "Red" + tier, "Blue" + tier, next ?? g);
	return g;
}

var coins = new GameObject("Coins").AddComponent<Coins>();
coins.coinsText = coins.gameObject.AddComponent<Text>();

var item2 = Item(2, Item(3, null));
var spawner = new GameObject("Spawner").AddComponent<Spawner>();
// Both tier-1 patterns share one tier-2 item; the second pattern sits at x = 2.
spawner.obstaclePatterns = [Item(1, item2), Item(1, item2, 2)];
(spawner.StartTimeBtwSpawn, spawner.DecreasePrice) = (2, 50);
(spawner.Top, spawner.Mid, spawner.Bot, spawner.Esc, spawner.Policy, spawner.Shop) =
	(Ui<Button>("Top"), Ui<Button>("Mid"), Ui<Button>("Bot"), Ui<Button>("Esc"), Ui<Button>("Policy"), Ui<Button>("Shop"));
// The status line reports this panel's activeSelf as the shop being open or closed.
spawner.ShopButton = new GameObject("ShopPanel");
spawner.ShopButton.SetActive(false);
(spawner.DecreaseText, spawner.TierText, spawner.Cooldown) = (Ui<Text>("DecreaseText"), Ui<Text>("TierText"), Ui<Image>("Cooldown"));

var packs = new GameObject("BackpackSpawner").AddComponent<BackpackSpawner>();
packs.Packs = Enumerable.Range(0, 4).Select(i => new GameObject("Pack" + i, true) { tag = "Pack" }).ToArray();

var outfit = new GameObject("Outfit").AddComponent<OutfitScript>();
var look = outfit.gameObject.AddComponent<SpriteRenderer>();
outfit.images = Enumerable.Range(0, 3).Select(i => new Sprite { name = "Outfit" + i }).ToList();
(outfit.Count, outfit.Left, outfit.Right) = (3, Ui<Button>("Left"), Ui<Button>("Right"));

new GameObject("Hint") { tag = "Hint" }.AddComponent<Destroyer>().lifetime = 3;

Scene.Frame();
for (string line; (line = Console.ReadLine()) != null;)
{
	var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	var n = w.Skip(1).Select(s => float.TryParse(s, out var f) ? f : float.NaN).ToArray();
	// Runs seconds / 0.02 frames, rounded: wait 1.1 gives 55 frames and wait 0 none. A negative or
	// non-numeric time falls through to "cannot do".
	if (w is ["wait", _] && n[0] >= 0)
		for (var i = (int)Math.Round(n[0] / Time.deltaTime); i > 0; i--) Scene.Frame();
	else if (w is ["click", var name] && GameObject.Find(name)?.GetComponent<Button>() is { } button)
	{
		button.onClick.Invoke();
		Scene.Frame();
	}
	else if (w is ["drag", _, _, _, _] && !n.Any(float.IsNaN))
	{
		(Input.mousePosition, Input.down) = (new Vector2(n[0], n[1]), true);
		// Scene.Frame clears the down and up flags after every frame, so the press, the move and
		// the release each last one frame.
		Scene.Frame();
		Input.mousePosition = new Vector2(n[2], n[3]);
		Scene.Frame();
		Input.up = true;
		Scene.Frame();
	}
	else
	{
		Console.WriteLine("cannot do: " + line);
		// No status line follows, so output sections stay one per command that ran.
		continue;
	}
	Console.WriteLine($"coins:{coins.coinsText.text} tier price:{spawner.TierText.text} speed price:{spawner.DecreaseText.text} shop: {(spawner.ShopButton.activeSelf ? "open" : "closed")} cooldown: {spawner.Cooldown.fillAmount:0.00} outfit: {look.sprite.name}");
	foreach (var g in Scene.objects.Where(g => g.tag != "Untagged")) Console.WriteLine($"  {g.name} {g.tag} {g.transform.position}");
}
// Reached once standard input closes; saving here is what carries coins and other values into the
// next run.
PlayerPrefs.Save();
