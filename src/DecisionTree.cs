/*
 * Binary decision tree built from delegates. search follows left when a node's decision returns
 * true and right when it returns false, until it reaches a node with no children, whose action it
 * runs. An inner node needs a decision and both children; a leaf needs an action. setAction adds
 * to the delegate, so repeated calls chain actions.
 */
using UnityEngine;

public class DecisionTree
{
    public delegate bool Decision();
    public delegate void Action();

    public Decision decision;
    public Action action;

    DecisionTree right;
    DecisionTree left;

    public DecisionTree()
    {
        right = null;
        left = null;
        decision = null;
        action = null;
    }

    public bool isLeaf()
    {
        return right == null && left == null;
    }

    public void setDecision(Decision d)
    {
        decision = d;
    }

    public void setAction(Action a)
    {
        action += a;
    }

    public void setLeft(DecisionTree node)
    {
        left = node;
    }

    public void setRight(DecisionTree node)
    {
        right = node;
    }

    public void search()
    {
        if (isLeaf())
        {
            action();
        }
        else if (decision())
        {
            left.search();
        }
        else
        {
            right.search();
        }
    }


}
