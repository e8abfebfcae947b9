/// <summary>
/// Keeps the seats of one numbered table as a GamePlayer array indexed by chair number. SetPlayer,
/// RemovePlayer and GetPlayer each touch one slot under a shared lock, and a chair outside
/// 0..ChairCount-1 throws IndexOutOfRangeException.
/// </summary>
public class GameTable {
    private readonly object m_TablePlayerLocker = new object();

    private int m_Index;
    public int Index {
        set { m_Index = value; }
        get { return m_Index; }
    }

    private int m_ChairCount;
    public int ChairCount {
        set {
            m_ChairCount = value;
            // Assigning ChairCount replaces the array with empty slots, so any players already
            // seated are dropped.
            m_TablePlayer = new GamePlayer[m_ChairCount];
        }
        get { return m_ChairCount; }
    }

    private GamePlayer[] m_TablePlayer;

    public GameTable(int index, int chairCount) {
        Index = index;
        ChairCount = chairCount;
    }

    public void SetPlayer(int chair, GamePlayer player) {
        lock (m_TablePlayerLocker) {
            m_TablePlayer[chair] = player;
        }
    }

    public void RemovePlayer(int chair) {
        lock (m_TablePlayerLocker) {
            m_TablePlayer[chair] = null;
        }
    }

    public GamePlayer GetPlayer(int chair) {
        lock (m_TablePlayerLocker) {
            return m_TablePlayer[chair];
        }
    }
}
