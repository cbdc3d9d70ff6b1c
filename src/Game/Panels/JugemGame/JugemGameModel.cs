/*
 * Runs one of three linked counters (GameA, GameB, GameC) that each cycle 1 to 10. Each counter's
 * value is stored in ES3 under its own key. Pressing one counter also advances the next one in the
 * ring A→B→C→A, and all three stored values must reach 10 to clear. Only this model's own counter
 * is published through _jugemNumber; the other counters change only in storage, so views read the
 * stored keys to redraw all three.
 */
using System;
using Dorvimex.Common.Audio;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class JugemGameModel : MonoBehaviour, IClearPanel
    {
        [Inject] private AudioManager _audioManager;
        [Inject] private PanelParentModel _panelParentModel;
        [SerializeField] private JugemGameType _jugemGameType;
        public bool CanPlay { get; private set; }

        public ReactiveProperty<bool> IsCleared { get; } = new ReactiveProperty<bool>(false);
        /// <summary>
        /// Holds this model's counter, which starts at 0 and stays 0 when play is not allowed and
        /// no value is stored.
        /// </summary>
        public ReactiveProperty<int> _jugemNumber { get; } = new ReactiveProperty<int>(0);

        public IObservable<Unit> OnReset => _subject;
        private readonly Subject<Unit> _subject = new Subject<Unit>();

        private void Awake()
        {
            // CanPlay becomes true only when both cable keys exist and both load as true;
            // otherwise every action below returns early.
            if (ES3.KeyExists("ItemUsePointModelWallSouthRedCableUsePoint") &&
                ES3.KeyExists("ItemUsePointModelWallSouthBlueCableUsePoint"))
            {
                if (ES3.Load<bool>("ItemUsePointModelWallSouthRedCableUsePoint") &&
                    ES3.Load<bool>("ItemUsePointModelWallSouthBlueCableUsePoint"))
                {
                    CanPlay = true;
                }
            }
            
            // Restores a saved counter. With no key, ResetAllNumber writes the starting values,
            // but it writes nothing when play is not allowed or the panel is already cleared.
            if (ES3.KeyExists($"JugemGameModel{_jugemGameType}JugemNumber"))
            {
                _jugemNumber.Value = ES3.Load<int>($"JugemGameModel{_jugemGameType}JugemNumber");
            }
            else
            {
                ResetAllNumber();
            }
        }

        public void AddJugem()
        {
            if (!CanPlay) return;
            if (_panelParentModel.ClearedList[PanelType.JugemGame]) return;

            // The neighbour is advanced and saved first, and its return value is discarded.
            // Example after a reset (A=1, B=2, C=3): pressing A saves B=3, then A=2.
            switch (_jugemGameType)
            {
                case JugemGameType.GameA:
                    GetAddedJugemNumber(JugemGameType.GameB);
                    break;

                case JugemGameType.GameB:
                    GetAddedJugemNumber(JugemGameType.GameC);
                    break;

                case JugemGameType.GameC:
                    GetAddedJugemNumber(JugemGameType.GameA);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // This call saves this model's own counter and also publishes it, which triggers the
            // presenters' redraws.
            _jugemNumber.Value = GetAddedJugemNumber(_jugemGameType);

            if (_jugemNumber.Value != 10)
            {
                _audioManager.PlaySoundEffect(SoundEffect.PikoPiko);
            }
            else
            {
                // Reaching 10 adds a second effect on top of the normal press sound.
                _audioManager.PlaySoundEffect(SoundEffect.PikoPiko);
                _audioManager.PlaySoundEffect(SoundEffect.PikoPikoEffect);
            }

            if (CheckClear())
            {
                ClearPanel();
            }
        }

        // 各Jugemが全部10ならtrue
        private bool CheckClear()
        {
            var isClear = false;

            // Reads all three counters from storage rather than from this model's property,
            // because the other counters change only in their saved keys.
            if (ES3.Load<int>("JugemGameModelGameAJugemNumber") == 10 &&
                ES3.Load<int>("JugemGameModelGameBJugemNumber") == 10 &&
                ES3.Load<int>("JugemGameModelGameCJugemNumber") == 10)
            {
                isClear = true;
            }

            return isClear;
        }

        // 仕方ないので，初期化するタイミングで他のモデルから値を取る(^_^;;;)
        private int GetAddedJugemNumber(JugemGameType jugemGameType)
        {
            var jugemNumber = 0;
            // 他のオブジェクトの数値を取ってきて，加算する
            jugemNumber = ES3.Load<int>($"JugemGameModel{jugemGameType}JugemNumber");
            // 10だったら，1に戻す
            if (jugemNumber == 10)
            {
                jugemNumber = 1;
            }
            else
            {
                jugemNumber++;
            }

            // The new value is saved straight away, so the other two models and the score views
            // can read it.
            ES3.Save($"JugemGameModel{jugemGameType}JugemNumber", jugemNumber);

            return jugemNumber;
        }

        public void ResetAllNumber()
        {
            if (!CanPlay) return;
            if (_panelParentModel.ClearedList[PanelType.JugemGame]) return;

            // 他のModelのセーブデータを直接編集して書き換えてしまう(^_^;;;)
            ES3.Save($"JugemGameModel{JugemGameType.GameA}JugemNumber", 1);
            ES3.Save($"JugemGameModel{JugemGameType.GameB}JugemNumber", 2);
            ES3.Save($"JugemGameModel{JugemGameType.GameC}JugemNumber", 3);
            _jugemNumber.Value = GetInitSelfNumber();
            _subject.OnNext(Unit.Default);
        }

        private int GetInitSelfNumber()
        {
            switch (_jugemGameType)
            {
                case JugemGameType.GameA:
                    return 1;

                case JugemGameType.GameB:
                    return 2;

                case JugemGameType.GameC:
                    return 3;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
