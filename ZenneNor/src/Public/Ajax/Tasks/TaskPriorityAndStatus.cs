/*
 * Integer task priority and status codes; in each enum, None is 0 and the other values count up
 * from 1.
 */
namespace ZenneNor.Public.Ajax.Tasks {

    public enum Priority : int {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }

    public enum Status : int {
        None = 0,
        NotStarted = 1,
        InProgress = 2,
        Done = 3,
        Waiting = 4,
        Deferred = 5
    }
}
