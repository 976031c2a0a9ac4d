/*
 * Runs the field map: each KeyDown call advances one tick of hero movement, viewport scrolling,
 * encounter countdown and the field menu, and Paint draws the layers. State is shared through
 * static fields: Map holds the hero's tile and pixel position and the Scroll, CharaWalk, Change
 * and MeetEnemy flags, MapEvent holds speed and animation counters, and MapImage holds the
 * viewport origin and scroll offset. KeyDown starts a step by calling MapScroll or setting
 * CharaWalk, and later calls drive Scroll_Now or CharaMove_Now until the step ends. Input for a
 * new step is read only when no step is in progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

class Map {
    public static Random r = new Random();
    /// <summary>
    /// Static so the static KeyDown can move its cursor and toggle its entries.
    /// </summary>
    public static MenuCommand mMenuCom = new MenuCommand();
    private MapChara mMapChara;
    private StatusBar mStatusBar;
    private MapImage mMapImage;
    private MapImage mObjeMapImage;

    public static int MapIdx = 0;
    public static int TileSize = 30;
    /// <summary>
    /// Candidate tile for the next step, in screen tiles, not map tiles.
    /// </summary>
    public static int mMX = 0;
    public static int mMY = 0;

    public List<IDraw> mMapDraw = new List<IDraw>();
    public List<IDraw> mMenuDraw = new List<IDraw>();

    public static int MHP;
    public static int HP;

    /// <summary>
    /// CharaX/CharaY are the hero's pixel position; Chara_x/Chara_y are the tile on the visible
    /// grid, so the map tile is Chara_x + MapImage.Map_x.
    /// </summary>
    public static int CharaX;
    public static int CharaY;
    public static int Chara_x;
    public static int Chara_y;
    /// <summary>
    /// Copy of the hero's middle sprite frame (1, 4, 7 or 10); (value - 1) / 3 gives the sheet row,
    /// and rows 0 and 3 are the vertical moves.
    /// </summary>
    public static int Chara_Direction;

    public static int WIDTH;
    public static int HEIGHT;

    /// <summary>
    /// Set by MapChange and cleared by the next scroll decision in KeyDown.
    /// </summary>
    public static bool Change = false;
    public static bool Scroll = false;
    public static bool CharaWalk = false;

    public static bool MeetEnemy = false;
    Battle_Flag_Flash_Anime mBattle_Flag_Flash_Anime = new Battle_Flag_Flash_Anime();

    /// <summary>
    /// Ground values that block a step; object values are compared after subtracting one, so object
    /// values 1 to 6 block and 0 (no object) never does.
    /// </summary>
    public static byte[] mMapNG = { 1, 2, 5, 6, 7, 8 };
    public static byte[] mObjeMapNG = { 0, 1, 2, 3, 4, 5 };

    public Map() {
        WIDTH = Program.WIDTH;
        HEIGHT = Program.HEIGHT;

        MHP = Program.Player_MHP;
        HP = Program.Player_HP;

        // Start tile (15, 10) gives pixel position (450, 300) with TileSize 30.
        Chara_x = 15;
        Chara_y = 10;

        CharaX = Chara_x * TileSize;
        CharaY = Chara_y * TileSize;

        mMapChara = new MapChara(TileSize);
        mStatusBar = new StatusBar(HP, MHP);

        mMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.Map , 0);
        mObjeMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.ObjeMap , 1);

        // Add order is draw order: ground, objects, hero, status bar, and the flash last so it
        // covers everything.
        mMapDraw.Add(mMapImage);
        mMapDraw.Add(mObjeMapImage);
        mMapDraw.Add(mMapChara);
        mMapDraw.Add(mStatusBar);

        mMenuDraw.Add(mMenuCom);
        mMapDraw.Add(mBattle_Flag_Flash_Anime);
    }

    public static void KeyDown() {
        // Toggles the speed between 3 and 6 pixels per tick as long as it starts at 3.
        if (Program.mDownKey[6] == 1) {
            if (MapEvent.CharaSpeed == 3) {
                MapEvent.CharaSpeed *= 2;
            }
            else {
                MapEvent.CharaSpeed /= 2;
            }
        }

        // Counts 0 to 3 toggle the flash four times, ending unlit; counts 4 to 9 only wait; at 10
        // the battle starts and the tick ends. A step already running keeps moving during the
        // countdown.
        if (MeetEnemy) {
            if (MapEvent.BattleStart_Count < 4) {
                MapEvent.MeetEnemy();
            }
            else if (MapEvent.BattleStart_Count == 10) {
                MapEvent.BattleStart();
                return;
            }
            MapEvent.BattleStart_Count++;
        }

        if (Scroll || CharaWalk) {
            if (Scroll) {
                // Sheet rows 0 and 3 move vertically, so those directions scroll or walk on the y
                // axis.
                if ((Chara_Direction - 1) / 3 == 0 || (Chara_Direction - 1) / 3 == 3) {
                    MapEvent.Scroll_Now(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF);
                }
                else {
                    MapEvent.Scroll_Now(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF);
                }

            }
            else if (CharaWalk) {
                if ((Chara_Direction - 1) / 3 == 0 || (Chara_Direction - 1) / 3 == 3) {
                    MapEvent.CharaMove_Now(ref CharaY, ref Chara_y);
                }
                else {
                    MapEvent.CharaMove_Now(ref CharaX, ref Chara_x);
                }
            }

            // Advances the two-frame step animation every 4 ticks at speed 3 and every 2 ticks at
            // speed 6, so the step pace follows the movement speed; this assumes CharaSpeed is
            // only ever 3 or 6. A count that is already past 2 when the speed doubles mid-step
            // advances it at once.
            if (MapEvent.CharaWalkAnime_Idx >= 4 / (MapEvent.CharaSpeed / 3)) {
                MapEvent.CharaWalkAnime();
                MapEvent.CharaWalkAnime_Idx = 0;
            }

            // A step still running ends the tick. Otherwise it finished this tick: the sprite
            // returns to its middle frame and counters reset, then input is read at once, so a
            // held key chains steps without a pause.
            if (Scroll || CharaWalk) return;

            // Example: image index 2 with direction 8 gives 8 - (2 - 1) = 7.
            MapChara.CharaDirection -= MapEvent.CharaWalkImage_Idx - 1;
            MapEvent.CharaWalkImage_Idx = 1;

            MapEvent.CharaWalkAnime_Idx = 0;

        }

        if (!Program.MapMenuScene) {
            // Opening the menu does not end the tick, so movement below is still handled this
            // time.
            if (Program.mDownKey[5] == 1) {
                Program.WindowOpenMP.PlayMP();
                Program.MapMenuScene = true;
            }
            mMX = Chara_x;
            mMY = Chara_y;

            Chara_Direction = MapChara.CharaDirection;


            if (MeetEnemy) return;
            // Movement keys accept any positive value and only one direction counts, in key order
            // 1 to 4; the direction is set before the block checks, so the hero turns even when he
            // cannot move.
            if (Program.mDownKey[1] > 0) {
                mMY--;
                MapChara.CharaDirection = 10;
            }
            else if (Program.mDownKey[2] > 0) {
                mMX--;
                MapChara.CharaDirection = 4;
            }
            else if (Program.mDownKey[3] > 0) {
                mMY++;
                MapChara.CharaDirection = 1;
            }
            else if (Program.mDownKey[4] > 0) {
                mMX++;
                MapChara.CharaDirection = 7;
            }
            else return;
            // Bounds are the visible grid; the map's own edges are handled by the scroll checks.
            if (mMX < 0 || mMX >= WIDTH / TileSize || mMY < 0 || mMY >= HEIGHT / TileSize) return;

            // Map tile = screen tile + viewport origin.
            for (int i = 0; i < mMapNG.Length; i++) {
                if (MapResource.Map[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == mMapNG[i]) {
                    return;
                }
            }

            for (int i = 0; i < mObjeMapNG.Length; i++) {
                if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] - 1 == mObjeMapNG[i]) {
                    return;
                }
            }

            // Tiles 10 and 11 lead to the previous or next map; MapChange sets Change, and that
            // makes this step neither scroll nor walk, so the hero stays where MapChange put him.
            if (MapResource.Map[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == 10) {
                MapEvent.MapChange(-1);
            }
            else if (MapResource.Map[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == 11) {
                MapEvent.MapChange(1);
            }
            if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == 7) {
                MapEvent.MaxHeal();
            }
            else if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == 8) {
                MapEvent.Poison(20);
            }

            // Plays on every accepted step, scroll or walk.
            Program.FootstepMP.PlayMP();

            // The viewport moves when it can and the target is within 5 tiles of a screen edge;
            // the hero then keeps his screen tile. Example: Map_x 3 and mMX 4 make Map_x 2. The
            // horizontal checks come first.
            if (MapImage.Map_x > 0 && mMX < 5) {
                MapEvent.MapScroll(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF, -1);
            }
            else if (MapImage.Map_x < MapResource.Map_WIDTH[MapIdx] - WIDTH / TileSize && mMX >= WIDTH / TileSize - 5) {
                MapEvent.MapScroll(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF, 1);
            }
            else if (MapImage.Map_y > 0 && mMY < 5) {
                MapEvent.MapScroll(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF, -1);
            }
            else if (MapImage.Map_y < MapResource.Map_HEIGHT[MapIdx] - HEIGHT / TileSize && mMY >= HEIGHT / TileSize - 5) {
                MapEvent.MapScroll(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF, 1);
            }
            else if (Change) {
                Change = false;
            }
            else {
                // The tile is committed now; the pixel position catches up through CharaMove_Now.
                Chara_x = mMX;
                Chara_y = mMY;
                CharaWalk = true;
                // r.Next(0, 10) + 1 is 1 to 10, so one step in ten meets an enemy; only walking
                // steps off map 0 can trigger it, never scrolling steps.
                if (MapIdx != 0) {
                    int Ran = r.Next(0, 10) + 1;
                    if (Ran == 1) {
                        Program.MapMP[MapIdx].StopMP();
                        Program.MeetEnemyMP.PlayMP();
                        MeetEnemy = true;
                    }
                }
            }

            // Kept for the axis test while the step runs.
            Chara_Direction = MapChara.CharaDirection;
        }
        else {
            // In the menu, key 0 toggles Choose on the current entry.
            if (Program.mDownKey[0] == 1) {
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose) {
                    Program.WindowOpenMP.PlayMP();
                    mMenuCom.ComList[mMenuCom.ComIdx].Choose = true;
                }
                else {
                    Program.WindowCloseMP.PlayMP();
                    mMenuCom.ComList[mMenuCom.ComIdx].Choose = false;
                }
            }
            // Cursor moves are clamped to the list and locked while an entry is chosen; the sound
            // plays even when the cursor cannot move.
            if (Program.mDownKey[3] == 1) {
                Program.WindowMoveMP.PlayMP();
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose) {
                    if (mMenuCom.ComIdx < mMenuCom.ComList.Length - 1) mMenuCom.ComIdx++;
                }
            }
            if (Program.mDownKey[1] == 1) {
                Program.WindowMoveMP.PlayMP();
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose) {
                    if (mMenuCom.ComIdx > 0) mMenuCom.ComIdx--;
                }

            }
            // Closing resets the cursor and every Choose flag so the menu reopens fresh.
            if (Program.mDownKey[5] == 1) {
                Program.WindowCloseMP.PlayMP();
                Program.MapMenuScene = false;

                mMenuCom.ComIdx = 0;
                for (int i = 0; i < mMenuCom.ComList.Length; i++) {
                    mMenuCom.ComList[i].Choose = false;
                }
            }
        }
    }

    public void Paint(Graphics g) {

        foreach (IDraw draw in mMapDraw) draw.draw(g);
        // Menu drawn after the map so it lies on top.
        if (Program.MapMenuScene) {
            foreach (IDraw draw in mMenuDraw) draw.draw(g);
        }
    }
}

class MapEvent {
    public static Random r = new Random();
    public static bool CharaWalkAnime_Turn = false;
    public static bool MeetEnemy_FlashLit = false;
    /// <summary>
    /// CharaWalkAnime_Idx counts movement ticks since the last frame change; CharaWalkImage_Idx is
    /// the sprite column 0 to 2, 1 being the middle.
    /// </summary>
    public static int CharaWalkAnime_Idx = 0;
    public static int CharaWalkImage_Idx = 1;
    /// <summary>
    /// A 30-pixel step takes 10 ticks at speed 3 and 5 at speed 6.
    /// </summary>
    public static int CharaSpeed = 3;
    public static int BattleStart_Count = 0;
    /// <summary>
    /// MaxHeal and Poison change Map.HP and pass it to StatusBar.Update, which recomputes the bar
    /// length and colour.
    /// </summary>
    public static void MaxHeal() {
        Program.HealMP.PlayMP();
        Map.HP = Map.MHP;
        StatusBar.Update(Map.HP);
    }
    public static void Poison(int _damage) {
        Program.PoisonMP.PlayMP();
        Map.HP -= _damage;
        StatusBar.Update(Map.HP);
    }

    /// <summary>
    /// Moving forward puts the hero on the bottom screen row with the viewport at the map's bottom;
    /// moving back puts him on row 1 with the viewport at the top. Only y changes, and CharaY is
    /// set directly, so the hero jumps without walking.
    /// </summary>
    public static void MapChange(int _ChangeIdx) {
        Program.MapMP[Map.MapIdx].StopMP();
        Map.MapIdx += _ChangeIdx;
        Program.MapMP[Map.MapIdx].LoopPlayMP();

        if (_ChangeIdx > 0) {
            Map.Chara_y = Map.HEIGHT / Map.TileSize - 1;
            MapImage.Map_y = MapResource.Map_HEIGHT[Map.MapIdx] - Map.HEIGHT / Map.TileSize;
        }
        else {
            Map.Chara_y = 1;
            MapImage.Map_y = 0;
        }
        Map.CharaY = Map.Chara_y * Map.TileSize;

        Map.Change = true;
    }

    /// <summary>
    /// The origin moves a tile at once while the offset starts one speed step toward the old view.
    /// Example: Idx -1 at speed 3 makes Map_x 3 into 2 and Map_xF 3. A pending Change is consumed
    /// instead.
    /// </summary>
    public static void MapScroll(ref int _map_, ref int map_, ref int map_F, int Idx) {
        if (Map.Change) {
            Map.Change = false;
        }
        else {
            map_ += Idx;
            if (Idx < 0) {
                map_F += CharaSpeed;
            }
            else {
                map_F -= CharaSpeed;
            }
            Map.Scroll = true;
        }
    }

    public static void Scroll_Now(ref int _map_, ref int map_, ref int map_F) {
        // At speed 3 the offset grows 3, 6 ... 30; the next call commits the new origin and zeroes
        // the offset.
        if (map_F != 0 && Math.Abs(map_F) < Map.TileSize) {
            map_F += Math.Sign(map_F) * CharaSpeed;
        }
        else {
            _map_ = map_;
            map_F = 0;
            Map.Scroll = false;
        }
        CharaWalkAnime_Idx++;

    }
    /// <summary>
    /// At speed 6 with 3 pixels left, a 3-pixel move lands exactly. Example: 27 left goes 21, 15,
    /// 9, 3, 0.
    /// </summary>
    public static void CharaMove_Now(ref int chara, ref int chara_) {
        int CharaSpeed = MapEvent.CharaSpeed;
        if (CharaSpeed == 6 && Math.Abs(chara - chara_ * Map.TileSize) == 3) {
            CharaSpeed = 3;
        }

        chara += Math.Sign(chara_ * Map.TileSize - chara) * CharaSpeed;
        if (chara == chara_ * Map.TileSize) {
            Map.CharaWalk = false;
        }
        CharaWalkAnime_Idx++;
    }

    /// <summary>
    /// The column goes 1, 0, 1, 2, 1, 0 ...; the direction frame moves with it, so the sprite stays
    /// in its row.
    /// </summary>
    public static void CharaWalkAnime() {
        if (CharaWalkAnime_Turn) {
            CharaWalkImage_Idx++;
            MapChara.CharaDirection++;
            if (CharaWalkImage_Idx == 2) {
                CharaWalkAnime_Turn = false;
            }
        }
        else {
            CharaWalkImage_Idx--;
            MapChara.CharaDirection--;
            if (CharaWalkImage_Idx == 0) {
                CharaWalkAnime_Turn = true;
            }
        }
    }

    public static void MeetEnemy() {
        if (!MeetEnemy_FlashLit) {
            MeetEnemy_FlashLit = true;
        }
        else {
            MeetEnemy_FlashLit = false;
        }
    }

    /// <summary>
    /// Inserts 1 to 3 enemies and the HP bars after the battle draw list's first two entries,
    /// copies map HP to the battle player, and clears encounter state.
    /// </summary>
    public static void BattleStart() {
        Program.MapScene = false;
        Program.BattleScene = true;
        KeyAction.EnemyArrayNumber = 0;

        int EnemyCount = r.Next(0, 3) + 1;
        new EnemyGenerate(EnemyCount);

        Battle.mHPBar[0] = new HPBar(180, 150, Battle.mPlayer.mMHP, Battle.mPlayer.mHP, Battle.mPlayer.mMMP, Battle.mPlayer.mMP);

        Battle.mBattleDraw.InsertRange(2, Battle.mEnemy);
        Battle.mBattleDraw.InsertRange(2 + Battle.mEnemy.Length, Battle.mHPBar);


        BattleEvent.MarkAnime_Flashing = true;

        Battle.mPlayer.mHP = Map.HP;
        Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP , Battle.mPlayer.mMP);
        Program.BattleStartVoiceMP.PlayMP();
        Program.BattleMP.LoopPlayMP();

        BattleStart_Count = 0;
        Map.MeetEnemy = false;
    }
}
