/*
 * Title menu: each handler closes this view first and then opens its target. OnTapStart starts the
 * game through mainGame.OpenStartGame, while load, config and gallery are opened with this view as
 * an argument.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiTitlePQ : UguiView
{
    public UtageUguiMainGamePQ mainGame;
    public UtageUguiConfig config;
    public UtageUguiSaveLoad load;
    public UtageUguiGallery gallery;

    public void OnTapStart()
    {
        Close();
        mainGame.OpenStartGame();
    }



    public void OnTapLoad()
    {
        Close();
        load.OpenLoad(this);
    }

    public void OnTapConfig()
    {
        Close();
        config.Open(this);
    }

    public void OnTapGallery()
    {
        Close();
        gallery.Open(this);
    }
}
