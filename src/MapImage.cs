/*
 * Draws the field: MapImage renders one tile layer at the shared viewport, MapChara draws the hero
 * frame chosen by MapChara.CharaDirection at Map.CharaX/CharaY, Battle_Flag_Flash_Anime whitens
 * the window while the encounter flash is lit, and StatusBar draws the HP gauge and numbers. All
 * read static state that Map and MapEvent update in KeyDown. CommandList is a menu entry whose
 * Choose flag the field menu toggles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

class MapImage : IDraw {
    /// <summary>
    /// Map_X/Map_Y keep the last tile drawn; Map_x/Map_y are the target origin in tiles,
    /// _Map_x/_Map_y the origin being drawn, Map_xF/Map_yF the scroll's pixel offset. Both layers
    /// share them, so they scroll together.
    /// </summary>
    public static int Map_X = 0, Map_Y = 0;
    public static int Map_x = 0, Map_y = 0;
    public static int _Map_x = 0, _Map_y = 0;
    public static int Map_xF = 0, Map_yF = 0;

    private List<byte[,]> Map_Resource;
    private Bitmap[] Map_BM;
    private int BM_Idx;
    private int TileSize;
    private int WIDTH;
    private int HEIGHT;

    public MapImage(int tilesize, int width, int height, List<byte[,]> map_resource, int bm_idx) {
        this.TileSize = tilesize;
        this.WIDTH = width;
        this.HEIGHT = height;
        this.Map_Resource = map_resource;
        this.BM_Idx = bm_idx;
        Bitmap Image = new Bitmap("map_tile.png");
        // One bitmap per whole tile across the sheet, taken from row bm_idx: ground row 0, objects
        // row 1.
        Map_BM = new Bitmap[Image.Width / TileSize];
        for (int i = 0; i < Map_BM.Length; i++) {
            Map_BM[i] = Image.Clone(new Rectangle(TileSize * i, TileSize * bm_idx, TileSize, TileSize), Image.PixelFormat);
        }
        Image.Dispose();
    }
    public void draw(Graphics g) {
        // During a scroll the old origin stays and is shifted by the offset.
        if (Map_xF == 0 && Map_yF == 0) {
            _Map_x = Map_x;
            _Map_y = Map_y;
        }
        int First_Col = 0;
        int Extra_Col = 0;

        int First_Row = 0;
        int Extra_Row = 0;

        // Where the map continues, one more column or row is drawn so tiles slide in during a
        // scroll. Example: Map_xF 12 puts column -1 at x -18.
        if (_Map_x > 0) {
            First_Col = -1;
        }
        if (_Map_x < MapResource.Map_WIDTH[Map.MapIdx] - Map.WIDTH / Map.TileSize) {
            Extra_Col = 1;
        }

        if (_Map_y > 0) {
            First_Row = -1;
        }
        if (_Map_y < MapResource.Map_HEIGHT[Map.MapIdx] - Map.HEIGHT / Map.TileSize) {
            Extra_Row = 1;
        }

        for (int i = First_Row; i < HEIGHT / TileSize + Extra_Row; i++) {
            for (int _i = First_Col; _i < WIDTH / TileSize + Extra_Col; _i++) {
                Map_Y = i + _Map_y;
                Map_X = _i + _Map_x;
                // Ground values index bitmaps directly; object value 0 draws nothing and others
                // use value - 1.
                if (BM_Idx != 1) {
                    g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X]], _i * TileSize + Map_xF, i * TileSize + Map_yF);
                }
                else if (Map_Resource[Map.MapIdx][Map_Y, Map_X] != 0) {
                    g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X] - 1], _i * TileSize + Map_xF, i * TileSize + Map_yF);
                }
            }
        }
    }
}

class MapChara : IDraw {
    public static int CharaDirection = 1;

    private Bitmap[] Chara_BM;
    private int TileSize;

    public MapChara(int tilesize) {
        this.TileSize = tilesize;
        Bitmap Image = new Bitmap("hero01.png");
        // 3 columns by 4 rows give index row * 3 + column, so 1, 4, 7 and 10 are middle frames.
        int Chara_BM_Width = Image.Width / 3;
        int Chara_BM_Height = Image.Height / 4;

        Chara_BM = new Bitmap[12];
        int k = 0;
        for (int i = 0; i < 4; i++) {
            for (int j = 0; j < 3; j++) {
                Chara_BM[k] = Image.Clone(new Rectangle(j * Chara_BM_Width, i * Chara_BM_Height, Chara_BM_Width, Chara_BM_Height), Image.PixelFormat);
                k++;
            }
        }
        Image.Dispose();
    }

    public void draw(Graphics g) {
        // Centred over the tile, with the bottom 6 pixels above the tile bottom. Example: a 32x48
        // frame on a 30 tile draws at (CharaX - 1, CharaY - 24).
        g.DrawImage(Chara_BM[CharaDirection], Map.CharaX - (Chara_BM[CharaDirection].Width - TileSize) / 2, Map.CharaY - (Chara_BM[CharaDirection].Height - TileSize) - 6);
    }

}

class Battle_Flag_Flash_Anime : IDraw {
    SolidBrush sbWhite = new SolidBrush(Color.White);

    public void draw(Graphics g) {
        if(MapEvent.MeetEnemy_FlashLit) {
            g.FillRectangle(sbWhite, 0, 0, Program.WIDTH, Program.HEIGHT);
        }
    }
}

class StatusBar : IDraw {
    private Font f10 = new Font("Franklin Gothic", 10);
    /// <summary>
    /// Fill length in pixels, 238 at full HP; static, so Update changes what draw uses.
    /// </summary>
    private static float HPBar_X = 238;
    private static SolidBrush sbWhite = new SolidBrush(Color.White);
    private static SolidBrush sbGreen = new SolidBrush(Color.FromArgb(230, 120, 200, 50));
    private static SolidBrush sbOrange = new SolidBrush(Color.FromArgb(230, 230, 190, 30));
    private static SolidBrush sbRed = new SolidBrush(Color.FromArgb(230, 255, 20, 5));
    private static SolidBrush sbHP;

    private Bitmap Frame_BM;
    private static Point[] point;

    private static float HPBar_Division_X;
    private static int MHP, HP;

    public StatusBar(int hp, int mhp) {
        HPBar_X = 238;

        Frame_BM = new Bitmap("Flame.png");

        MHP = mhp;
        HP = hp;

        point = new Point[6];
        point[0] = new Point(104, 23);
        point[1] = new Point((int)HPBar_X + 104 + 6, 23);
        point[2] = new Point((int)HPBar_X + 104 + 3, 27);
        point[3] = new Point((int)HPBar_X + 104 - 111, 28);
        point[4] = new Point((int)HPBar_X + 104 - 114, 34);
        point[5] = new Point(104, 35);

        // Example: MHP 100 gives 2.38 pixels per HP, so HP 50 gives 119.
        HPBar_Division_X = HPBar_X / MHP;

        HPBar_X = HPBar_Division_X * HP;
        Update(HP);
    }

    public static void Update(int hp) {
        HP = hp;
        HPBar_X = HPBar_Division_X * HP;
        // 119 is half of 238, so half HP or more is green; HP 15 of 100 gives 35.7, red.
        if (HPBar_X >= 119) {
            sbHP = sbGreen;
        }
        else if (HPBar_X > 37.2F) {
            sbHP = sbOrange;
        }
        else {
            sbHP = sbRed;
        }
        point[1] = new Point((int)HPBar_X + 74 + /*Hp숫자사이즈*/30 + 6, 23);
        point[2] = new Point((int)HPBar_X + 74 + /*Hp숫자사이즈*/30 + 3, 28);
        point[3] = new Point(231, 28);
        point[4] = new Point(228, 34);
        // Near zero the right end shrinks to a sliver; below 124 points 1 to 3 merge, making the
        // right end a slanted edge.
        if (HPBar_X < 1.5F) {
            point[1] = new Point((int)(HPBar_X * 4) + 75 + /*Hp숫자사이즈*/30 , 23);
            point[2] = new Point(104, 24 + (int)(HPBar_X * 8));
            point[3] = point[5];
            point[4] = point[5];
        }
        else if (HPBar_X < 124) {
            point[1] = new Point((int)HPBar_X + 74 + /*Hp숫자사이즈*/30 + 6, 23);
            point[2] = point[1];
            point[3] = point[1];
            point[4] = new Point((int)HPBar_X + 74 + /*Hp숫자사이즈*/30 , 34);
        }
    }

    void Bar(Graphics g, int x, int y, String name, int lv) {
        // With x 30 this pixel sits at point[4].
        if (HPBar_X < 124) {
            g.FillRectangle(sbHP, (int)HPBar_X + 74 + x, 34, 1, 1); // Bar 
        }
        g.DrawImage(Frame_BM, x, y); // Frame
        g.FillPolygon(sbHP, point, System.Drawing.Drawing2D.FillMode.Alternate);

        String _vhp = HP.ToString();
        String _vblank = "/";
        String _vmhp = MHP.ToString();
        String _vlv = "Lv:" + lv;

        SizeF SvName = g.MeasureString(name, this.f10);
        SizeF S_vhp = g.MeasureString(_vhp, this.f10);
        SizeF S_vblank = g.MeasureString(_vblank, this.f10);
        SizeF S_vmhp = g.MeasureString(_vmhp, this.f10);
        SizeF S_vlv = g.MeasureString(_vlv, this.f10);

        // Name centred at x + 46, HP right-aligned to x + 245, slash centred at x + 250, MHP
        // right-aligned to x + 286, level centred at x + 313.
        g.DrawString(name, f10, sbWhite, x + 20 + (26) - (SvName.Width / 2), y + (20) - (SvName.Height / 2));
        g.DrawString(_vhp, this.f10, sbWhite, x + 208 + 37 - (int)S_vhp.Width, y + 30 + (11 - (int)S_vhp.Height / 2));
        g.DrawString(_vblank, f10, sbWhite, x + 208 + (42) - (S_vblank.Width / 2), y + 30 + (11 - (int)S_vblank.Height / 2));
        g.DrawString(_vmhp, f10, sbWhite, x + 291 - 5 - (int)S_vmhp.Width, y + 30 + (11 - (int)S_vmhp.Height / 2));
        g.DrawString(_vlv, f10, sbWhite, x + 293 + (20 - (int)S_vlv.Width / 2), y + 30 + (11 - (int)S_vlv.Height / 2));
    }

    public void draw(Graphics g) {
        Bar(g, 30, 10, "Player", 1);
    }
}


class  CommandList{
    public String Word;
    public bool Choose;

    public CommandList(string word, bool choose) {
        Word = word;
        Choose = choose;
    }
}
