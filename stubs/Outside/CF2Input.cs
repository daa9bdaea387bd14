// Stand-in for ControlFreak2 (Control Freak 2 touch controls): the stick and drag axes are the ones the host sets.
namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string name)
        {
            return UnityEngine.Input.GetAxis(name);
        }
    }
}
