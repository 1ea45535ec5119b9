using UnityEngine;
using Xunit;

public class ArenaTests
{
    public ArenaTests()
    {
        Engine.Clear();
    }

    static EnemyAI Enemy(float x)
    {
        Engine.Make("Player").tag = "Player";
        GameObject enemy = Engine.Make("Enemy", x, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider2D>();
        return enemy.AddComponent<EnemyAI>();
    }

    [Fact]
    public void EnemyAIKeepsTheDelayThatAnActionAskedFor()
    {
        EnemyAI enemy = Enemy(1.2f);
        Engine.Send("Start");

        Engine.Frame();

        Assert.True(enemy.actionDelay);
    }
}
