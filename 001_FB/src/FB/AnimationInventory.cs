using System.Collections.Generic;
using UnityEngine;
#if UNITY_5 || UNITY_2017_1_OR_NEWER
using UnityEngine.Profiling;
#endif
using System.Linq;

namespace FB
{
    public class AnimationInventory
    {
        private const float DEFAULT_CANCEL_TIME = 0f;
        private const float SCALE_MINIMUM_Y = 0.8f;
        private const float SCALE_MINIMUM_Z = 0f;


        private Character character;

        private StyleType styleType;
        public enum StyleType//0이 스탠다드로직
        {
            Default = 0,
            LeftAndRight = 1,//lhand lhand가 같은 newlayup
            rhandAndlHand = 2,//백슬라나 body나 category 같은 lay,layup
        }
        public class Item
        {
            public uint feverStyle;
            public string name;

            public CharacterAnimation.Event ballOut;
            public CharacterAnimation.Event ballIn;
            public CharacterAnimation.Event cancel;
            public CharacterAnimation.Event rimOut;
            public CharacterAnimation.Event secondblock;
            public CharacterAnimation.Event jump;
            public CharacterAnimation.Event penetration;
            public bool isLeft = true;
        }
        public class Data
        {
            public float yaw;
            public Vector3 scale = Vector3.one;

            public Character yawConstrainedTarget;
            public float maxYaw;

			public void Reset()
			{
				yaw = 0f;
				scale = Vector3.one;

				yawConstrainedTarget = null;
				maxYaw = 0f;
			}
        }
        public class ItemList
        {
            public int m_nCurIndex = 0;
            public string category;
            public List<Item> list = new List<Item>();
            public List<Item> leftList = new List<Item>();
            public List<Item> nonLeftList = new List<Item>();
        }

        private string _strCurCategory = string.Empty;
        public string m_StrCurCategory
        {
            get
            {
                if(ReplayManager.isReplayingMode && character.state.category != "new")
                    return character.state.category;
                else
                    return _strCurCategory;
            }
            set { _strCurCategory = value; }
        }

		public string name { get { return current.name; } }
        public uint feverStyle{ get { return current.feverStyle;} }

        public float ballOutTime { get { return current.ballOut != null ? current.ballOut.time : 0; } }
        public float ballInTime { get { return current.ballIn != null ? current.ballIn.time : 0; } }
        public float cancelTime { get { return haveCancel ? current.cancel.time : DEFAULT_CANCEL_TIME; } }
        public bool haveCancel { get { return current.cancel == null ? false : true; } }
        public float yaw 
        {
            get 
            {
               return data.yaw;
            }
        }
        public Vector3 scale
        {
            get 
            {
                return data.scale;	
            }
        }
        public float secondblock_time { get { return current.secondblock != null ? current.secondblock.time : 0; } }
        public float percentVariationTime { get { return current.penetration != null ? current.penetration.time : 0; } }

        private Item current { get { return GetItem(m_StrCurCategory); } }
        private ItemList currentList { get { return categoryItems.ContainsKey(m_StrCurCategory) ? categoryItems[m_StrCurCategory] : null;} }
        private bool haveRimOut { get { return current.rimOut == null ? false : true; } }
        private bool haveBallOut { get { return current.ballOut == null ? false : true; } }
        private bool havejump { get { return current.jump == null ? false : true; } }
        private bool havePenetration { get { return current.penetration == null ? false : true; } }

        public bool hasItem { get { return current != null; } }

        private Dictionary<string, ItemList> categoryItems;
        private Data data = new Data();

        private bool isLeft = true;

        public bool Initialize(Character _character, CharacterBehaviour.ID charBehav, StyleType _styleType = StyleType.Default, params string[] categories)
        {
            character = _character;
            styleType = _styleType;

            categoryItems = new Dictionary<string, ItemList>();

            if (GameModeHelper.isTraining)
            {
                TrainingManager training_manager = Singleton<GameManager>.Instance.trainingManager;
                if(training_manager != null)
                {
                    SkillFeverStyleTable.Row behaviourData = SkillFeverStyleTable.Find_id((int)training_manager.currentBehaviour);
                    if(behaviourData != null)
                    {
                        AddItemToInventory(behaviourData.category, behaviourData.animation, (uint)behaviourData.id);
                        return true;
                    }
                }
            }

            List<SkillFeverStyleTable.Row> feverList = character.skill.GetEquippedFeverStyleRows();
            for (int i = 0; i < feverList.Count; i++)
            {
                SkillFeverStyleTable.Row data = feverList[i];
                if (data.connect_skill == (int)charBehav)
                    AddItemToInventory(data.category, data.animation, (uint)data.id);
            }

            if (categoryItems.Count == 0)
                return false;

            return true;
        }

        public void SetCategory(string _categoryName)
        {
            string lower_categoryName = _categoryName.ToLower();
            character.state.category = lower_categoryName;//쓰지마
            m_StrCurCategory = lower_categoryName;
        }

        public void SetCategory(string categoryName, bool isLeft)
        {
            switch (styleType)
            {
                case StyleType.LeftAndRight:
                case StyleType.rhandAndlHand:
                    this.isLeft = isLeft;
                    break;
            }
            SetCategory(categoryName);
        }

        public bool Contains(string categoryName)
        {
            return categoryItems.ContainsKey(categoryName)
                && categoryItems[categoryName].list != null && categoryItems[categoryName].list.Count > 0;
        }

        public bool Contains(string categoryName, string itemName)
        {
            return categoryItems.ContainsKey(categoryName)
                && categoryItems[categoryName].list != null && categoryItems[categoryName].list.Count > 0
                && categoryItems[categoryName].list.Find(x => x.name == itemName) != null;
        }

        public void Clear()
        {
            foreach (var item in categoryItems)
            {
                if (currentList == null)
                    continue;

            if (item.Value.category == currentList.category)
            {
                item.Value.list.Clear();
                item.Value.leftList.Clear();
                item.Value.nonLeftList.Clear();
            }
        }
    }

        public void SetStateCategory()
        {
            character.state.category = m_StrCurCategory;
        }

        public void Reset()
        {
            switch (styleType)
            {
                case StyleType.Default:
                    Reset(m_StrCurCategory);
                    break;
                case StyleType.LeftAndRight:
                case StyleType.rhandAndlHand:
                    Reset(m_StrCurCategory);
                    break;
            }

        }

        void Reset(string category)
        {
            ItemList itemList;
            if (!categoryItems.TryGetValue(category, out itemList))
                return;
            int count;
            if (styleType == StyleType.Default)
                count = itemList.list.Count;
            else
                count = isLeft ? itemList.leftList.Count : itemList.nonLeftList.Count;

            if (count > 1)
            {
                if (GameModeHelper.isTraining)
                {
                    TrainingManager training_manager = Singleton<GameManager>.Instance.trainingManager;
                    if (training_manager != null && training_manager.trainingState != TrainingManager.State.SkillPlay)
                    {
                        SkillFeverStyleTable.Row behaviourData = SkillFeverStyleTable.Find_id((int)training_manager.currentBehaviour);
                        if (behaviourData != null)
                            return;
                    }
                }

                if (itemList.m_nCurIndex > 0)
                {
                    itemList.m_nCurIndex--;
                }
                else if (itemList.m_nCurIndex <= 0)
                {
                    itemList.m_nCurIndex = count - 1;
                }
            }
            data.Reset();
        }

        public void NextItem()
        {
            switch (styleType)
            {
                case StyleType.Default:
                    NextItem(m_StrCurCategory);
                    break;
                case StyleType.LeftAndRight:
                case StyleType.rhandAndlHand:
                    {
                        foreach (var item in categoryItems)
                        {
                            if (currentList == null)
                                continue;

                            if (item.Value.category == currentList.category)
                                NextItem(item.Key);
                        }
                        break;
                    }
            }

        }

        void NextItem(string category)
        {
            ItemList itemList;
            if (!categoryItems.TryGetValue(category, out itemList))
                return;
            int count;
            if (styleType == StyleType.Default)
                count = itemList.list.Count;
            else
                count = isLeft ? itemList.leftList.Count : itemList.nonLeftList.Count;

            if (count > 1)
            {
                if (itemList.m_nCurIndex <= 0)
                {
                    itemList.m_nCurIndex = count - 1;
                }
                else
                {
                    itemList.m_nCurIndex--;
                }
            }

            data.Reset();

        }

        public bool AddItemToInventory(string category, string animationName, uint feverStyle = 0, uint level = 1)
        {
            category = category.ToLower();

            string postfixLevel = null;
            if (1u < level)
                postfixLevel = string.Format(POSTFIX_LV, level);

            switch (styleType)
            {
                case StyleType.Default:
                    AddItemToCategory(category, animationName + postfixLevel, feverStyle);
                    currentList.category = category;
                    break;
                case StyleType.LeftAndRight:
                    if (CharacterAnimation.Find(character.table.bodyShape, animationName + POSTFIX_LEFT + postfixLevel))
                    {
                        AddItemToCategory(category, animationName + POSTFIX_LEFT + postfixLevel, feverStyle);
                        currentList.category = category;
                        AddItemToCategory(category, animationName + POSTFIX_RIGHT + postfixLevel, feverStyle,false);
                        currentList.category = category;
                    }
                    else
                    {
                        AddItemToCategory(category, animationName + postfixLevel, feverStyle);
                        currentList.category = category;
                        AddItemToCategory(category, animationName + postfixLevel, feverStyle,false);
                        currentList.category = category;
                    }
                    break;
                case StyleType.rhandAndlHand:
                    if (CharacterAnimation.Find(character.table.bodyShape, animationName + POSTFIX_LHAND + postfixLevel))
                    {
                        AddItemToCategory(category, animationName + POSTFIX_LHAND + postfixLevel, feverStyle);
                        currentList.category = category;
                        AddItemToCategory(category, animationName + POSTFIX_RHAND + postfixLevel, feverStyle, false);
                        currentList.category = category;
                    }
                    else
                    {
                        AddItemToCategory(category, animationName + postfixLevel, feverStyle);
                        currentList.category = category;
                        AddItemToCategory(category, animationName + postfixLevel, feverStyle, false);
                        currentList.category = category;
                    }
                    break;
            }

            return true;
        }

        public void SetYawConstrain(Character lookTarget, float maxYaw)
        {
            data.yawConstrainedTarget = lookTarget;
            data.maxYaw = maxYaw;
        }
        public float CalcYaw(Vector3 targetPosition)
        {
            return CalcYaw(targetPosition, character.transform.position);
        }

        public float CalcYaw(Vector3 targetPosition, Vector3 characterPosition)
        {
            if (data.yawConstrainedTarget != null)
            {
                Vector3 targetDir = data.yawConstrainedTarget.position - characterPosition.YZero();
                float clampedDeltaYaw = Mathf.Clamp(
                    VectorEx.SignedAngle(targetDir, (targetPosition - characterPosition).YZero(), Vector3.up),
                    -data.maxYaw, data.maxYaw);
                data.yaw = VectorEx.Yaw(targetDir) + clampedDeltaYaw;
            }
            else
            {
                data.yaw = VectorEx.Yaw(targetPosition - characterPosition.YZero());
            }
            return data.yaw;
        }

        public float CalcLayupYaw(Vector3 targetPosition)
        {
            Vector3 ballOutlocalPosition = current.ballOut.ballPositionAnimSpace;
            float relativeYaw = VectorEx.Yaw(ballOutlocalPosition);
            float targetYaw = VectorEx.Yaw(targetPosition - character.position);
            data.yaw = targetYaw - relativeYaw;
            return data.yaw;
        }

        public Vector3 GetRootPositionInLocal()
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            Vector3 position = anim_event.rootPosition;
            position.Scale(scale);

            return position;
        }

        public Vector3 GetRootPositionInWorld()
        {
            CharacterAnimation.Event anim_event = SelectJumpEvent();
            if (anim_event == null)
                anim_event = SelectAvailableEvent();
            
            Vector3 position = VectorEx.LocalToWorldPoint(character.position.YZero(), yaw, anim_event.rootPosition);
            position.Scale(scale);

            return position;
        }

        public Vector3 GetRootJumpPositionInWorld()
        {
            CharacterAnimation.Event anim_event = SelectJumpEvent();

            Vector3 position = VectorEx.LocalToWorldPoint(character.position.YZero(), yaw, anim_event.rootPosition);
            position.Scale(scale);

            return position;
        }

        public Vector3 GetRootPositionInWorld(Vector3 targetPosition)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            Vector3 position = VectorEx.LocalToWorldPoint(character.position.YZero(), CalcYaw(targetPosition), anim_event.rootPosition);
            position.Scale(scale);

            return position;
        }

        public Vector3 GetHandPositionInLocal()
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            return anim_event.ballPositionAnimSpaceWithScale(scale);
        }



        public Vector3 GetHandPositionInWorld()
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();

            Vector3 position = VectorEx.LocalToWorldPoint(character.position, yaw, anim_event.ballPositionAnimSpaceWithScale(scale));

            Bounds area = Singleton<Stage>.Instance.characterMovableArea.bounds;
            if (!area.Contains(position.YZero()))
            {
                Vector3 world_root_position = VectorEx.LocalToWorldPoint(character.position, yaw, anim_event.rootPosition);
                Vector3 character_position = character.position.YZero();

                var foot_pos_x = Mathf.Abs(character.position.x - world_root_position.x);
                var foot_pos_z = Mathf.Abs(character.position.z - world_root_position.z);

                if (position.x < area.min.x)
                    character_position.x += foot_pos_x;
                else if (position.x > area.max.x)
                    character_position.x -= foot_pos_x;

                if (position.z < area.min.z)
                    character_position.z += foot_pos_z;
                else if (position.z > area.max.z)
                    character_position.z -= foot_pos_z;

                position = VectorEx.LocalToWorldPoint(character_position, yaw, anim_event.ballPositionAnimSpaceWithScale(scale));
            }

            return position;
        }

        public Vector3 GetHandPositionInWorld(Vector3 targetPosition)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            return VectorEx.LocalToWorldPoint(character.position.YZero(), CalcYaw(targetPosition), anim_event.ballPositionAnimSpaceWithScale(scale));
        }

        public Vector3 GetHandPositionInWorld(Vector3 targetPosition, Vector3 characterPosition)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            return VectorEx.LocalToWorldPoint(characterPosition, CalcYaw(targetPosition), anim_event.ballPositionAnimSpaceWithScale(scale));
        }

        public Vector3 CalcScaleValueWithOutEvent(Vector3 destination, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ,bool constraint = true)
        {
            CharacterAnimation characterAnim = CharacterAnimation.Find(character.table.bodyShape, current.name);
            Vector3 character_position = characterAnim != null ? characterAnim.GetRootPosition(characterAnim.clip.length) : Vector3.zero;
            Vector3 destination_position = VectorEx.WorldToLocalPoint((Vector3)character.state.position, character.state.yaw, destination);

            if (DebugUI.isOn)
            {
                DebugUI.Sphere("rootLocalCharacterPosition", character_position, 0.15f, Color.black);
                DebugUI.Sphere("rootLocalCharacterDestination", destination_position, 0.15f, Color.magenta);
            }

            data.scale = GetScale(character_position, destination_position, scaleRange, scaleOption, constraint);
            return data.scale;
        }

        public Vector3 CalcScaleValue(Vector3 targetHandPosition, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ, bool constraint = true)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            if (anim_event == null)
                return data.scale;
            
            Vector3 character_position = character.transform.position; character_position.y = 0;
            Vector3 hand_root_location = VectorEx.WorldToLocalPoint(character_position, CalcYaw(targetHandPosition), targetHandPosition);
            Vector3 localTargetHandPosition = hand_root_location - anim_event.ballPosition;
            data.scale = GetScale(anim_event.rootPosition, localTargetHandPosition, scaleRange, scaleOption, constraint);

            return data.scale;
        }

        public Vector3 PenetrationScaleValue(Vector3 targetHandPosition, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ, bool constraint = true)
        {
            CharacterAnimation.Event anim_event = SelectPenetrationEvent();
            if (anim_event == null)
                return data.scale;

            Vector3 character_position = character.transform.position; character_position.y = 0;
            Vector3 hand_root_location = VectorEx.WorldToLocalPoint(character_position, CalcYaw(targetHandPosition), targetHandPosition);
            Vector3 localTargetHandPosition = hand_root_location - anim_event.ballPosition;
            data.scale = GetScale(anim_event.rootPosition, localTargetHandPosition, scaleRange, scaleOption, constraint);

            return data.scale;
        }

        public Vector3 CalcScaleValue(Vector3 targetHandPosition, float yaw, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ, bool constraint = true)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            Vector3 hand_root_location = VectorEx.WorldToLocalPoint(character.position.YZero(), yaw, targetHandPosition);
            Vector3 localTargetHandPosition = hand_root_location - anim_event.ballPosition;
            data.scale = GetScale(anim_event.rootPosition, localTargetHandPosition, scaleRange, scaleOption, constraint);
            return data.scale;
        }

        public Vector3 CalcScaleValueInAir(Vector3 targetHandPosition, float predictedYaw, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ, bool constraint = true)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            Vector3 predictedPosition = VectorEx.LocalToWorldPoint(character.position, predictedYaw, anim_event.ballPosition);
            Vector3 hand_root_location = VectorEx.WorldToLocalPoint(predictedPosition, CalcYaw(targetHandPosition), targetHandPosition);
            data.scale = GetScale(anim_event.rootPosition, hand_root_location, scaleRange, scaleOption, constraint);
            return data.scale;
        }

        public Vector3 CalcScaleValuer_rootPositionYzero(Vector3 targetHandPosition, Vector3 scaleRange, ScaleOption scaleOption = ScaleOption.YZ, bool constraint = true)
        {
            CharacterAnimation.Event anim_event = SelectAvailableEvent();
            Vector3 hand_root_location = VectorEx.WorldToLocalPoint(character.position.YZero(), CalcYaw(targetHandPosition), targetHandPosition);
            Vector3 localTargetHandPosition = hand_root_location - anim_event.ballPosition;
            Vector3 yzeroPosition = new Vector3(anim_event.rootPosition.x, 0.01f, anim_event.rootPosition.z);
            data.scale = GetScale(yzeroPosition, localTargetHandPosition, scaleRange, scaleOption, constraint);
            return data.scale;
        }

        public bool CanCatchTheBall(Vector3 target, float currentTime, float yaw, Vector3 scale, float handRange, CharacterBehaviour.ID id = CharacterBehaviour.ID.None)
        {
            Vector3 ballWorldPosition = current.ballIn.rootPosition;
            ballWorldPosition.Scale(scale);
            Vector3 targetWorldPosition = Singleton<Ball>.Instance.PredictPosition(currentTime + current.ballIn.time, false);
            Vector3 targetLocalPosition = VectorEx.WorldToLocalPoint(character.position, yaw, targetWorldPosition);
            targetLocalPosition = Singleton<Stage>.Instance.ZBoundStageInBall(character, targetLocalPosition, false, false);
            float distance = Math3d.DistancePointFromLineSegment(ballWorldPosition, ballWorldPosition + current.ballIn.ballPosition, targetLocalPosition);

            if (DebugUI.isOn)
            {
                DebugUI.Sphere("catchBallPos", Singleton<Stage>.Instance.ZBoundStageInBall(character, VectorEx.LocalToWorldPoint(character.position, yaw, targetLocalPosition), false, false), 0.1f, ColorEx.MediumOrchid);
                DebugUI.Text("catchBallDistance", distance, false);

                Color color = ColorEx.Thistle;
                color.a = 0.2f;
                DebugUI.Sphere("catchBallArea", Singleton<Stage>.Instance.ZBoundStageInBall(character, VectorEx.LocalToWorldPoint(character.position, yaw, ballWorldPosition + current.ballIn.ballPosition), false, false), handRange * 0.5f, color);
            }

            bool can = distance <= handRange;

            return can;
        }


        public string SelectNearestAnimationWhenShoot(Ball target, float currentTime, float shotTime, float checkDuration, params string[] Categories)
        {
            float minDistSqr = float.PositiveInfinity;
            Item minItem = null;
            string minCategory = null;
            for (int i = 0; i < Categories.Length; i++)
            {
                if (IsNearestWhenBallInTime(target, GetItem(Categories[i]), character.position, currentTime, shotTime, checkDuration, ref minDistSqr))
                {
                    
                    minItem = GetItem(Categories[i]);
                    minCategory = Categories[i];
                }
            }

            if (minItem == null)
                return "Animations are not exist";

            SetCategory(minCategory);
            return minItem.name;
        }

        private Item GetItem(string _category)
        {
            //[IVIL-1290] [치팅] 리플레이 재생도중 타점부터 앞으로 이동시키면, 플레이어 마음대로 슛 날라감
            if (ReplayManager.isReplayingMode == true)
            {
                if (character.state.category != "new")
                    _category = character.state.category;
            }
            else if (!GameModeHelper.singlePlay)
            {
                if (!character.server)
                {
                    if (character.state.category != "new" && m_StrCurCategory != character.state.category && character.m_bReCalc)
                    {
                        m_StrCurCategory = character.state.category;//[IVIL-1290] [치팅] 리플레이 재생도중 타점부터 앞으로 이동시키면, 플레이어 마음대로 슛 날라감 치팅모드 넣었던 강제 캐터고리로  테스트
                        _category = m_StrCurCategory;

                        character.m_bReCalc = false;
                    }
                }
                character.m_bReCalc = false;
            }

            ItemList itemList;
            if (!categoryItems.TryGetValue(_category, out itemList))
                return null;

            List<Item> categoryList;
            if (styleType == StyleType.Default)
                categoryList = itemList.list;
            else
                categoryList = isLeft ? itemList.leftList : itemList.nonLeftList;

            //과거 리플레이에서 애니메이션을 찾을 때에 가장 최근에 사용했던 애니메이션을 찾아야 하는 케이스가 존재
            //물음표 머리에서 슛을 성공시키는 케이스(코비)
            if (!character.server)
            {
                for (int i = 0; i < categoryList.Count; i++)
                {
                    if (categoryList[i].name == character.state.mecanim)
                        return categoryList[i];
                }
            }


            // 시즌 챌린지 트레이닝 전용
            if (GameModeHelper.isTraining)
            {
                TrainingManager training_manager = Singleton<GameManager>.Instance.trainingManager;
                if (training_manager != null && training_manager.trainingState != TrainingManager.State.SkillPlay)
                {
                    SkillFeverStyleTable.Row behaviourData = SkillFeverStyleTable.Find_id((int)training_manager.currentBehaviour);
                    if (behaviourData != null && itemList.list.Count > 0)
                        return itemList.list[0];
                }
            }

            int itemIndex = itemList.m_nCurIndex;
            if (categoryList.Count > 0)
            {
                if (itemIndex >= categoryList.Count)
                {
                    itemIndex = categoryList.Count - 1;
                }
                else if (itemIndex < 0)
                {
                    itemIndex = 0;
                }

                return categoryList[itemIndex];
            }

            return null;
        }

        private bool AddItemToCategory(string Category, string animationName, uint feverStyle, bool isLeft = true)
        {
            if (!categoryItems.ContainsKey(Category))
            {
                categoryItems[Category] = new ItemList();
            }

            CreateItem(animationName, categoryItems[Category], feverStyle, isLeft);
            SetCategory(Category);//현재 카테고리를 최근 들어온 스타일 카테고리로 셋

            int count;
            if (styleType == StyleType.Default)
                count = categoryItems[Category].list.Count;
            else
                count = categoryItems[Category].leftList.Count;

            if (count > 1)
            {
                categoryItems[Category].m_nCurIndex = count - 1;
            }

            return true;
        }

        private void CreateItem(string animName, ItemList itemList, uint feverStyle, bool isLeft)
        {
            CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, animName);
            if (charAnim == null)
                return;

            Item item = new Item();

            item.name = animName;
            item.isLeft = isLeft;
            item.cancel = charAnim.FindEvent("cancel");
            item.ballIn = charAnim.FindEvent("ball_in");
            item.ballOut = charAnim.FindEvent("ball_out");
            item.rimOut = charAnim.FindEvent("rim_out");
            item.secondblock = charAnim.FindEvent("second_block");
            item.jump = charAnim.FindEvent("jump");
            item.penetration = charAnim.FindEvent("penetration");

            item.feverStyle = feverStyle;

            itemList.list.Add(item);
            if(item.isLeft)
                itemList.leftList.Add(item);
            else
                itemList.nonLeftList.Add(item);
        }

        Vector3 GetScale(Vector3 root, Vector3 rootTarget, Vector3 scaleRange, ScaleOption scaleOption, bool constraint)
        {
            Vector3 scale = Vector3.one;
            switch (scaleOption)
            {
                case ScaleOption.XZ:
                    if (root.x != 0) scale.x = Mathf.Clamp(rootTarget.x / root.x, -scaleRange.x, scaleRange.x);
                    if (root.z != 0) scale.z = Mathf.Clamp(rootTarget.z / root.z, constraint ? SCALE_MINIMUM_Z : -scaleRange.z, scaleRange.z);
                    break;
                case ScaleOption.YZ:
                    if (root.y != 0) scale.y = Mathf.Clamp(rootTarget.y / root.y, constraint ? SCALE_MINIMUM_Y : -scaleRange.y, scaleRange.y);
                    if (root.z != 0) scale.z = Mathf.Clamp(rootTarget.z / root.z, constraint ? SCALE_MINIMUM_Z : -scaleRange.z, scaleRange.z);
                    break;
                case ScaleOption.Y:
                    if (root.y != 0) scale.y = Mathf.Clamp(rootTarget.y / root.y, constraint ? SCALE_MINIMUM_Y : -scaleRange.y, scaleRange.y);
                    break;
                case ScaleOption.Z:
                    if (root.z != 0) scale.z = Mathf.Clamp(rootTarget.z / root.z, constraint ? SCALE_MINIMUM_Z : -scaleRange.z, scaleRange.z);
                    break;
                case ScaleOption.XYZ:
                    if (root.x != 0) scale.x = Mathf.Clamp(rootTarget.x / root.x, -scaleRange.x, scaleRange.x);
                    if (root.y != 0) scale.y = Mathf.Clamp(rootTarget.y / root.y, constraint ? SCALE_MINIMUM_Y : -scaleRange.y, scaleRange.y);
                    if (root.z != 0) scale.z = Mathf.Clamp(rootTarget.z / root.z, constraint ? SCALE_MINIMUM_Z : -scaleRange.z, scaleRange.z);
                    break;
            }

            return scale;
        }

        private CharacterAnimation.Event SelectAvailableEvent()
        {
            CharacterAnimation.Event anim_event = null;
            if (haveRimOut)
            {
                anim_event = current.rimOut;
            }
            else if (haveBallOut)
            {
                anim_event = current.ballOut;
            }
            else
            {
                anim_event = current.ballIn;
            }
            return anim_event;
        }

        private CharacterAnimation.Event SelectPenetrationEvent()
        {
            CharacterAnimation.Event anim_event = null;
            if (havePenetration)
            {
                anim_event = current.penetration;
            }
            return anim_event;
        }
        private CharacterAnimation.Event SelectJumpEvent()
        {
            CharacterAnimation.Event anim_event = null;
            if (havejump)
            {
                anim_event = current.jump;
            }
            return anim_event;
        }

        public const string POSTFIX_RHAND = "_rhand";
        public const string POSTFIX_LHAND = "_lhand";

        public const string POSTFIX_LEFT = "_left";
        public const string POSTFIX_RIGHT = "_right";

        public const string POSTFIX_LV = "_lv{0}";

        public enum ScaleOption
        {
            XYZ,
            XZ,
            YZ,
            Y,
            Z,
        }

        static float DistSqrBetweenBallInHandAndBall(Ball target, Item item, Vector3 position, float currentDuration, bool Debug = false)
        {
            Vector3 ball_position = target.PredictPosition(currentDuration + item.ballIn.time, false);
            Vector3 hand_position = item.ballIn.ballPositionAnimSpace;
			hand_position = VectorEx.LocalToWorldPoint(position.YZero(), VectorEx.Yaw(ball_position - position), hand_position);

            if (Debug)
            {
                DebugShape.Sphere("ball_" + item.name, 0.12f, ball_position).Color(Color.red);
                DebugShape.Sphere("hand_" + item.name, 0.2f, hand_position).Color(Color.blue);
            }

            Vector3 lhs = ball_position - hand_position;
            lhs.y = Mathf.Max(0f, lhs.y);

            return lhs.sqrMagnitude;
        }

        static bool IsNearestWhenBallInTime(Ball target, Item item, Vector3 pos, float currentDuration, float shootTime, float checkTimeDuration, ref float minDistSqr)
        {
            float distSqr = DistSqrBetweenBallInHandAndBall(target, item, pos, currentDuration);

            float ballInTime = currentDuration + item.ballIn.time;
            if (shootTime < ballInTime && ballInTime < shootTime + checkTimeDuration && distSqr < minDistSqr)
            {
                minDistSqr = distSqr;

                return true;
            }
            return false;
        }

        public static Vector3 GetWorldPosWithScale(Vector3 pivot, Vector3 localPos, float yaw, Vector3 scale)
        {
            localPos.Scale(scale);
            return VectorEx.LocalToWorldPoint(pivot.YZero(), yaw, localPos);
        }
    }
}
