/*
 * Keeps a subscription flag's state at the start and its current state, together with the tree
 * node it belongs to. HasChanged compares the two states.
 */
namespace ZenneNor.Forms
{
  public class SubscriptionInfo
  {
    #region Private Variables
    private bool initialState;
    private bool actualState;
    private OXTreeNode treeNode; 
    #endregion

    #region Public Properties
    public bool InitialState
    {
      get
      {
        return this.initialState;
      }
      set
      {
        this.initialState = value;
      }
    }
    public bool ActualState
    {
      get
      {
        return this.actualState;
      }
      set
      {
        this.actualState = value;
      }
    }
    public OXTreeNode TreeNode
    {
      get
      {
        return this.treeNode;
      }
      set
      {
        this.treeNode = value;
      }
    }
    /// <summary>
    /// True only when the two states differ; for example, initial false and actual true gives true.
    /// </summary>
    public bool HasChanged
    {
      get
      {
        return !(initialState == actualState);
      }
    } 
    #endregion
    
    #region Constructors
    public SubscriptionInfo(bool initialState, bool actualState, OXTreeNode treeNode)
    {
      this.initialState = initialState;
      this.actualState = actualState;
      this.treeNode = treeNode;
    } 
    #endregion
    
  }
}
