/*
 * Checks the game's core pieces without a running engine: the decision tree, the coin counter, the
 * start from the menu through the character creator into the town, the creator's own checks, and
 * the editor command that makes a weapon asset. The constructor calls Engine.Clear, which resets
 * only objects, keys, the loaded scene and the frame time, so each test sets the statics it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
    public CoreTests()
    {
        Engine.Clear();
    }

    [Fact]
    public void DecisionTreeGoesLeftOnTrueAndRightOnFalseAndALeafRunsEveryAction()
    {
        List<string> ran = new List<string>();
        DecisionTree left = new DecisionTree();
        left.setAction(() => ran.Add("left"));
        // A second action on the same leaf is kept alongside the first, so the left search adds
        // both entries in order.
        left.setAction(() => ran.Add("left again"));
        DecisionTree right = new DecisionTree();
        right.setAction(() => ran.Add("right"));
        bool answer = true;
        DecisionTree root = new DecisionTree();
        root.setDecision(() => answer);
        root.setLeft(left);
        root.setRight(right);

        root.search();
        // The decision reads answer at search time, so flipping it sends the next search right.
        answer = false;
        root.search();

        Assert.Equal(new[] { "left", "left again", "right" }, ran);
    }

    [Fact]
    public void MoneyShowsTheBalanceRaisesItAndSpendsNoLowerThanZero()
    {
        GameObject coins = Program.Make("Coins");
        Money money = coins.AddComponent<Money>();
        money.coinAmount = coins.AddComponent<Text>();

        // Start shows the opening balance of 50; 50 + 25 gives 75, and spending 100 from 75 stops
        // at 0 instead of -25.
        Program.Send("Start");
        Assert.Equal("50", money.coinAmount.text);
        money.increaseCoins(25);
        Assert.Equal("75", money.coinAmount.text);
        money.decreaseCoins(100);
        Assert.Equal("0", money.coinAmount.text);
        Assert.Equal(0, money.getMoney());
    }

    [Fact]
    public void TheStartWalksFromTheMenuThroughTheCreatorIntoTheTown()
    {
        ChooseCharStats.unallocated = 5;
        ChooseCharStats.playerName = null;
        EnterDoor.spawnPointIndex = 3;
        int health = PlayerStats.getHealth();
        StringWriter output = new StringWriter();
        // Each line is one console entry; the five health entries spend all five unallocated
        // points, so health ends 5 higher.
        Console.SetIn(new StringReader("Play\nDone\nName=Ann\nhealth health health health health\nDONE\n"));
        Console.SetOut(output);

        Program.Main();

        // Restores real standard output so later tests don't write into this StringWriter.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        string[] frames = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.StartsWith("4 | CharacterCreator", frames[3]);
        Assert.StartsWith("5 | Town01 | Player (0.00, 0.00)", frames[4]);
        Assert.Equal(health + 5, PlayerStats.getHealth());
    }

    [Fact]
    public void TheCreatorRefusesDoneWithPointsLeftOrNoNameAndSpendsNoMoreThanItHas()
    {
        ChooseCharStats.unallocated = 5;
        ChooseCharStats.playerName = null;
        int health = PlayerStats.getHealth();
        GameObject creator = Program.Make("Creator");
        creator.AddComponent<MainMenu>();
        creator.AddComponent<ChooseCharStats>();

        creator.SendMessage("OnEnterName", "Ann");
        creator.SendMessage("OnClickDone");
        Assert.Null(SceneManager.loadedScene);
        // Six clicks against five points: the sixth finds none left, so health rises by 5, not 6.
        for (int i = 0; i < 6; i++)
        {
            creator.SendMessage("OnClickHealth");
        }
        creator.SendMessage("OnEnterName", "");
        creator.SendMessage("OnClickDone");

        Assert.Null(SceneManager.loadedScene);
        Assert.Equal(0, ChooseCharStats.unallocated);
        Assert.Equal(health + 5, PlayerStats.getHealth());
    }

    [Fact]
    public void TheNewWeaponMenuCommandMakesAndSelectsAWeaponAsset()
    {
        // Single throws unless exactly one method in the game's assembly carries this menu path,
        // so a missing or duplicate command fails here.
        MethodInfo command = typeof(CreateWeapon).Assembly.GetTypes().SelectMany(type => type.GetMethods())
            .Single(method => method.GetCustomAttribute<MenuItem>()?.menuItem == "Assets/Create/New Weapon");

        command.Invoke(null, null);

        WeaponStats weapon = AssetDatabase.LoadAssetAtPath<WeaponStats>("Assets/NewWeapon.asset");
        Assert.NotNull(weapon);
        Assert.Same(weapon, Selection.activeObject);
    }
}
