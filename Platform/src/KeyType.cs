/*
 * Key identifiers for shift keys, Enter, Space, KJ_ directions, digits, letters and Escape, where
 * None is zero and the default.
 */
namespace Platform
{
    public enum KeyType
    {
        None, SymbolShift, CapsShift, Enter, Space,
        KJ_UP, KJ_DOWN, KJ_LEFT, KJ_RIGHT,
        N0, N1, N2, N3, N4, N5, N6, N7, N8, N9,
        Q, W, E, R, T, Y, U, I, O, P,
        A, S, D, F, G, H, J, K, L,
        Z, X, C, V, B, N, M,
        Escape
    }
}
