/*
 * Names five kinds of user; a new UserType starts as Rep.
 */
namespace PlayLauncher.DataStructures
{
    public enum UserEnum { Rep, Internal, Sold, Administrator, Developer }
}
