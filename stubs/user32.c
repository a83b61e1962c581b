/* Stand-in for user32's system menu calls (GetSystemMenu, GetMenuItemCount, RemoveMenu),
 * loaded by Mono for DllImport("user32.dll") as libuser32.so. Each window handle gets its own
 * system menu of the seven standard entries; RemoveMenu takes one away. */
#define MAX_MENUS 256
#define MF_BYPOSITION 0x400

static const int standard[] = { 0xF120, 0xF010, 0xF000, 0xF020, 0xF030, 0, 0xF060 };

static struct { int hwnd; int count; int items[7]; } menus[MAX_MENUS];
static int used;

static void reset(int m)
{
    int i;
    menus[m].count = 7;
    for (i = 0; i < 7; i++) menus[m].items[i] = standard[i];
}

/* The menu handle is the table index plus one. */
int GetSystemMenu(int hwnd, int revert)
{
    int m;
    for (m = 0; m < used && menus[m].hwnd != hwnd; m++)
        ;
    if (m == used) {
        if (used == MAX_MENUS) return 0;
        menus[used].hwnd = hwnd;
        reset(used++);
    } else if (revert) {
        reset(m);
    }
    return revert ? 0 : m + 1;
}

int GetMenuItemCount(int menu)
{
    return (menu < 1 || menu > used) ? -1 : menus[menu - 1].count;
}

int RemoveMenu(int menu, int position, int flags)
{
    int i, *items;
    if (menu < 1 || menu > used) return 0;
    items = menus[menu - 1].items;
    if (!(flags & MF_BYPOSITION)) {
        /* by command: position holds the entry's command id */
        for (i = 0; i < menus[menu - 1].count && items[i] != position; i++)
            ;
        position = i;
    }
    if (position < 0 || position >= menus[menu - 1].count) return 0;
    for (i = position; i < menus[menu - 1].count - 1; i++) items[i] = items[i + 1];
    menus[menu - 1].count--;
    return 1;
}
